/*
 * Wraps Heyzap rewarded video ads around a shared PlayerPrefs key, "RewardVideoReward". A caller
 * stores a reward code in it and calls ShowAdvertisement. The display listener registered in Start
 * then grants that reward when the ad reports a completed view. Codes 1, 2 and 3 map to a doubled
 * mission payout display, 1000 money, and player invincibility, all applied through
 * Mission_status.instance. The key goes back to 0 after a grant or an incomplete view.
 */
using UnityEngine;
using Heyzap;

public class VideoAdHandler : MonoBehaviour {

    /// <summary>
    /// Set in OnEnable, so it points at whichever handler was enabled last.
    /// </summary>
    public static VideoAdHandler instance;

    System.Action callBack;
    System.Action failedCallBack;

    void OnEnable ()
    {
        instance = this;
    }
         
	void Start (){
		HZIncentivizedAd.Fetch ();
        

        HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag) {
            if (adState.Equals("incentivized_result_complete"))
            {
                Debug.Log("Reward video Completed");

                if (PlayerPrefs.GetInt("RewardVideoReward") == 1)
                {
                    PlayerPrefs.SetInt("MissionCompleteRewardVid", 1);
                    Mission_status.instance.money.text = "Money Earned: " + Mission_status.instance.temp_money_earned * 2;
                    Mission_status.instance.videoAdButton.SetActive(false);
                    PlayerPrefs.SetInt("RewardVideoReward", 0);
                }

                // Each branch resets the key to 0, so at most one reward runs per completion even
                // though the checks are separate ifs.
                if (PlayerPrefs.GetInt("RewardVideoReward") == 2)
                {
                 Mission_status.instance.saves.Money += 1000;
                PlayerPrefs.SetInt("RewardVideoReward", 0);
                }

                if (PlayerPrefs.GetInt("RewardVideoReward") == 3)
                {
                    Mission_status.instance.invincible = true;
                    Mission_status.instance.player_health.emune = true;
                    PlayerPrefs.SetInt("RewardVideoReward", 0);
                }
               
            }
            if (adState.Equals("incentivized_result_incomplete"))
            {
                PlayerPrefs.SetInt("RewardVideoReward", 0);
            }

        };
        HZIncentivizedAd.SetDisplayListener(listener);
    }


	
	/// <summary>
	/// Fetch runs whether or not an ad was shown, so another ad is requested for the next call.
	/// </summary>
	public void ShowAdvertisement()
    {
        if (HZIncentivizedAd.IsAvailable())
        {
            HZIncentivizedAd.Show();
        }
        HZIncentivizedAd.Fetch();
    }

    public void ShowAdvertisement(System.Action cb)
    {
        callBack = cb;

    }


	public void ShowAdvertisement (System.Action cb, System.Action failed)
    {
        callBack = cb;
        failedCallBack = failed;

    }


    private void OnVideoCompleted()
    {
    }

    private void OnVideoFailed()
    {
        failedCallBack();
    }



}
