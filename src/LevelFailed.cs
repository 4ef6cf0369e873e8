/*
 * Fills the score, high score and coin labels from the game manager on enable; a finished rewarded
 * video then resets the timer to two minutes, resumes play and hides this panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelFailed : MonoBehaviour {

	public RewardedVideoScript _rewardedVideo;
	
	public TimeCounter _time;
	public ChangingCameraPos _controller;
	public Text _highscore;
	public Text _levelScore;
	public Text _Coins;
	private void OnEnable(){
		_highscore.text = Z.GameManager.Instance.HighScore.ToString();
		_levelScore.text = Z.GameManager.Instance.Score.ToString();
		_Coins.text = Z.GameManager.Instance.Coins.ToString();
		_rewardedVideo.RewardedVideoCompleted += VideoWatched;
	}

	void VideoWatched(){
		// Unsubscribes first, so the reward runs once for each enable.
		_rewardedVideo.RewardedVideoCompleted -= VideoWatched;
		_time.Minutes=2;
		_time.StopAllCoroutines();
		_time.CountDown();
		_controller.ResumeGame ();
		_controller.gameisover = false;
		gameObject.SetActive (false);

	}
}
