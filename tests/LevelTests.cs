/*
 * Each test builds a new level and drives it with Do commands or with direct Step, Wait and Touch
 * calls. It then checks Show's summary line or the state of the objects. Because Do adds a frame
 * after each command, the expected clock values include that frame.
 */
using System;
using System.IO;
using UnityEngine;
using UnityStandardAssets.Utility;
using Xunit;
using Z;

// Each test plays a new level through the start's commands; the engine and the totals are
// static, so the tests stay in this one class and run one at a time.
public class LevelTests
{
    readonly Level level;

    public LevelTests()
    {
        // Level resets only the engine and the score, so the stored coins and high score would
        // carry over between tests without this.
        PlayerPrefs.DeleteAll();
        level = new Level();
    }

    [Fact]
    public void StartsWithTheChosenVehicle()
    {
        Assert.False(level.Vehicles[0].activeSelf);
        Assert.True(level.Vehicles[1].activeSelf);
        Assert.Same(level.Vehicles[1].transform.GetChild(0), level.Controller._freelookcam.GetComponent<SmoothFollow>().target);
        Assert.False(level.Vehicles[1].GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void CountdownTakesOneSecondASecond()
    {
        // 1:05 less just over a second, since the wait runs 64 frames and Do adds one more.
        Assert.StartsWith("time 1:04 |", level.Do("wait 1"));
    }

    [Fact]
    public void TimeStoneAddsTenSeconds()
    {
        // The stone raises 1:05 to 1:15 within the single frame after the touch.
        Assert.StartsWith("time 1:15 | score 0 | bonus 0 | coins 0 | time popup +10 |", level.Do("touch stone 0"));
        Assert.False(level.Stones[0].activeSelf);
    }

    [Fact]
    public void CoinAddsTwentyFiveAndReturns()
    {
        Assert.Contains("coins 25 | coin popup +25 |", level.Do("touch coin 0"));
        Assert.Equal(25, GameManager.Instance.Coins);
        MeshRenderer coin = level.Coins[0].GetComponent<MeshRenderer>();
        Assert.False(coin.enabled);
        level.Do("wait 4");
        Assert.True(coin.enabled);
    }

    [Fact]
    public void FlaggedCoinHidesForFourSeconds()
    {
        CoinRespon coin = level.Coins[1].GetComponent<CoinRespon>();
        // Sets the flag directly with no touch, so one Step is enough for the coin to react.
        coin.CoinPicked = true;
        level.Step();
        Assert.False(coin.CoinPicked || coin.GetComponent<BoxCollider>().enabled);
        level.Wait(4);
        Assert.True(coin.GetComponent<BoxCollider>().enabled && coin.GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void DriftBonusFliesUpAndIsBanked()
    {
        level.Do("press race");
        Assert.Contains("bonus +1 |", level.Do("press left"));
        Assert.Contains("bonus +1 | flown +1 |", level.Do("release left"));
        Assert.StartsWith("time 1:04 | score 1 | bonus 0 |", level.Do("wait 1"));
        Assert.Equal(1, GameManager.Instance.HighScore);
    }

    [Fact]
    public void BombWrecksTheVehicle()
    {
        Assert.Contains("WASTED", level.Do("touch bomb"));
        GameObject explosion = level.Bomb.transform.GetChild(0).gameObject;
        Assert.True(explosion.activeSelf);
        Assert.False(level.Bomb.GetComponent<MeshRenderer>().enabled || level.Canvas.activeSelf);
        Assert.True(level.Vehicle.GetComponent<Rigidbody>().velocity.y > 0 && level.Vehicle.transform.up.y < 0.9f);
        Assert.EndsWith("coins 0 | level failed: high score 0, score 0, coins 0 | vehicle1 frozen", level.Do("wait 3"));
        level.Do("wait 5");
        Assert.True(level.Bomb.GetComponent<MeshRenderer>().enabled);
        Assert.False(explosion.activeSelf);
    }

    [Fact]
    public void PanelShowsTotalsAndTheVideoContinues()
    {
        // The high score is 50 and the score only 30, so the setter leaves the high score at 50.
        PlayerPrefs.SetInt("HighScore", 50);
        GameManager.Instance.Score = 30;
        level.Do("touch coin 0");
        level.Do("touch bomb");
        Assert.Contains("level failed: high score 50, score 30, coins 25 |", level.Do("wait 3"));
        Assert.EndsWith("coin popup +25 | vehicle1", level.Do("video"));
        Assert.False(level.Controller.gameisover);
        Assert.StartsWith("time 2:03 |", level.Do("wait 1"));
    }

    [Fact]
    public void TimerBorrowsFoldsAndRunsOut()
    {
        // 1:05 less six seconds gives 0:59; the stone then adds ten for 1:09, and "wait 0" only
        // runs Do's own frame.
        Assert.StartsWith("time 0:59 |", level.Do("wait 6"));
        level.Do("touch stone 1");
        Assert.StartsWith("time 1:09 |", level.Do("wait 0"));
        level.Do("wait 69");
        // About 71 more seconds use up the remaining 1:09, so the clock stops at zero and the
        // failed panel shows.
        Assert.StartsWith("time 0:00 |", level.Do("wait 2"));
        Assert.True(level.Panel.activeSelf);
    }

    [Fact]
    public void EachFailureAndContinueGivesTwoMinutesOnce()
    {
        level.Do("wait 65");
        Assert.StartsWith("time 1:59 |", level.Do("video"));
        level.Do("wait 119");
        Assert.StartsWith("time 1:59 |", level.Do("video"));
        Assert.StartsWith("time 1:58 |", level.Do("wait 1"));
    }

    [Fact]
    public void DriftNeedsSteeringAndRaceTogether()
    {
        level.Do("press steer");
        // Steering alone earns no bonus, and racing alone earns none a second later.
        Assert.Contains("bonus 0 |", level.Do("wait 1"));
        level.Do("release steer");
        level.Do("press race");
        Assert.Contains("score 0 | bonus 0 |", level.Do("wait 1"));
    }

    [Fact]
    public void HiddenCoinCannotBePickedBeforeItReturns()
    {
        level.Do("touch coin 2");
        // The hidden coin ignores a second touch, so the total stays at 25 until the coin returns.
        Assert.Contains("coins 25 |", level.Do("touch coin 2"));
        level.Do("wait 4");
        Assert.Contains("coins 50 |", level.Do("touch coin 2"));
    }

    [Fact]
    public void OnlyTheVehicleSetsTheBombOff()
    {
        StringWriter log = new StringWriter();
        // Console output is captured so the printed line can be checked; the coin touches the bomb
        // instead of the vehicle, and the only output expected is "coin".
        Console.SetOut(log);
        level.Touch(level.Coins[0], level.Bomb);
        Assert.DoesNotContain("WASTED", level.Do("wait 0"));
        Assert.Equal("coin", log.ToString().Trim());
    }
}
