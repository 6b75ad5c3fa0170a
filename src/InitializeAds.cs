/*
 * Wraps the Heyzap ad SDK. Start initializes it, shows a bottom banner and starts two cool-down
 * clocks in real time. Game-over ads and reward ads each have their own enable flag and their own
 * cool-down, set in minutes. A completed reward video calls StateControl.ContinuePlaying.
 */
using UnityEngine;

using Heyzap;

public class InitializeAds : MonoBehaviour {
    public float ad_Pause_Time;
    public float reward_Pause_Time;

    public GameObject state_Control;

    public bool show_Reward_Ad;
    public bool show_GameOver_Ad;

    public int score_Cur;
    public int score_High;

    private float time_Offset;
    private float time_Offset_Reward;

    private bool reward_Shown;

    public float score_Boundary = 0.15f;

	// Use this for initialization
	void Start () {
        InitHeyzap();
        ShowBannerAd();
        time_Offset = Time.realtimeSinceStartup;
        time_Offset_Reward = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void InitHeyzap()
    {
        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
    }

    public void ShowBannerAd()
    {
        HZBannerShowOptions options = new HZBannerShowOptions();
        options.Position = "bottom";
        HZBannerAd.ShowWithOptions(options);
    }

    public void ShowInterstitialAd()
    {
        if (!show_GameOver_Ad)
            return;

        // ad_Pause_Time is in minutes; e.g. 2 means 120 s of real time since the last ad shown.
        if (Time.realtimeSinceStartup - time_Offset < ad_Pause_Time * 60.0f)
            return;

        ShowVideoAd();
    }

    /// <summary>
    /// Prefers a video ad and falls back to an interstitial, and restarts the clock only when one
    /// was shown. The cool-down is not checked here.
    /// </summary>
    public void ShowVideoAd()
    {
        if (!show_GameOver_Ad)
            return;

        if (HZVideoAd.IsAvailable())
        {
            HZVideoAd.Show();
            time_Offset = Time.realtimeSinceStartup;
        }
        else if (HZInterstitialAd.IsAvailable())
        {
            HZInterstitialAd.Show();
            time_Offset = Time.realtimeSinceStartup;
        }
    }

    public void FetchAds()
    {
        HZInterstitialAd.Fetch();
        HZVideoAd.Fetch();
        HZIncentivizedAd.Fetch();
    }

    public bool CheckRewardAd()
    {
        if (!show_Reward_Ad)
            return false;

        if (Time.realtimeSinceStartup - time_Offset_Reward <= reward_Pause_Time * 60.0f)
            return false;

        // score_Cur must reach score_Boundary times score_High. With the default 0.15 and a high
        // score of 40 that is 6, and it must be at least 5 in any case.
        if (score_Cur < score_High * score_Boundary)
            return false;

        if (score_Cur < 5)
            return false;

        return HZIncentivizedAd.IsAvailable();
    }

    public void ShowRewardAd()
    {
        // The reward clock restarts before the ad shows, whether or not it completes.
        time_Offset_Reward = Time.realtimeSinceStartup;

        HZIncentivizedAd.Show();

        // Only the complete result lets the player continue.
        HZIncentivizedAd.AdDisplayListener listener = delegate (string adState, string adTag) {
            if (adState.Equals("incentivized_result_complete"))
            {
                state_Control.GetComponent<StateControl>().ContinuePlaying();
            }
            if (adState.Equals("incentivized_result_incomplete"))
            {
                // The user did not view the whole video, so they are not entitled to a reward
            }
        };

        HZIncentivizedAd.SetDisplayListener(listener);

    }
}
