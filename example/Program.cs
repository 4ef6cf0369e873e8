// The start: an optional first argument picks the vehicle ("VehicleNo"); then one command a
// line, and a line of what the player sees after each.
using System;
using UnityEngine;

if (args.Length > 0)
    PlayerPrefs.SetInt("VehicleNo", int.Parse(args[0]));
Level level = new Level();
Console.WriteLine(level.Show());
string line;
while ((line = Console.ReadLine()) != null)
{
    try
    {
        Console.WriteLine(level.Do(line));
    }
    catch (Exception e) when (e is FormatException || e is ArgumentException)
    {
        Console.WriteLine(e.Message);
    }
}
