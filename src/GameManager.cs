using UnityEngine;

namespace Z
{
    // The player's totals: coins and the high score outlast a level in PlayerPrefs, the score is
    // this level's.
    public class GameManager : Singleton<GameManager>
    {
        int score;

        public int Coins
        {
            get { return PlayerPrefs.GetInt("Coins", 0); }
            set { PlayerPrefs.SetInt("Coins", value); }
        }

        public int HighScore
        {
            get { return PlayerPrefs.GetInt("HighScore", 0); }
            set { PlayerPrefs.SetInt("HighScore", value); }
        }

        public int Score
        {
            get { return score; }
            set
            {
                score = value;
                if (score > HighScore)
                    HighScore = score;
            }
        }
    }
}
