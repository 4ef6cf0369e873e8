// Stand-in for the rewarded-video ad: it shows no ad, and each call reports a video watched to the end.
using System;
using UnityEngine;

public class RewardedVideoScript : MonoBehaviour
{
    public event Action RewardedVideoCompleted;

    // The level-failed panel's "watch video" button.
    public void ShowRewardedVideo()
    {
        if (RewardedVideoCompleted != null)
            RewardedVideoCompleted();
    }
}
