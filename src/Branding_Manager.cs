using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WelbeVel;

public class Branding_Manager : MonoBehaviour {

    ShowAdOnLoad UnityAds;

    public GameObject loading_s;
    public GameObject loading_b;

    public string More_Games_Link = string.Empty;
    public string Admob_Code = string.Empty;
    public string Rating_link = string.Empty;
    public string facebookLink = string.Empty;

    void Start()
    {
        loading_s.SetActive(false);
        loading_b.SetActive(false);
    }

    public void call_more_games()
    {
        WelbeVel.Common.Singleton<MoreGamesManager>.Instance.Show();
    }

    public void call_facebook()
    {
        Application.OpenURL(facebookLink);
    }

    public void call_admob()
    {
    }

    /// <summary>
    /// With "adsFree" set to 1 nothing is shown. wait=true leaves time running, and wait=false
    /// slows time once the panels close, if a window is still open.
    /// </summary>
    public void call_applovin(bool wait = true)
    {
        if (PlayerPrefs.GetInt("adsFree") == 1)
            return;

        if (wait)
        {
            StartCoroutine(call_ads(3, false));
        }
        else
        {
            StartCoroutine(call_ads(3, true));
        }
    }

    public void call_rating()//call when asked to rate,no matter you rate or not, it will not show twice
    {
        PlayerPrefs.SetInt("rated", 1);
        Application.OpenURL(Rating_link);

    }

    public void call_analytics(string lvl, string status)
    {//call this with the level and satus
        Analytics.gua.sendEventHit(lvl, status, null, -1);
    }

    public void call_unity_ads()
    {

    }

    /// <summary>
    /// With num 3, loading_s shows at 0s, the ad loads and loading_b shows at 1s, loading_s hides
    /// at 1.25s, loading_b hides at 4.25s and time slows at 4.5s.
    /// </summary>
    IEnumerator call_ads(float num = 3, bool timestop = false)
    {//waituntil ad loads and slowly activate the panel
        loading_s.SetActive(true);

        yield return new WaitForSeconds(1);
        AdsHandler.Instance.LoadAd();

        loading_b.SetActive(true);

        yield return new WaitForSeconds(.25f);
        loading_s.SetActive(false);

        yield return new WaitForSeconds(num);
        loading_b.SetActive(false);

        yield return new WaitForSeconds(.25f);

        if (timestop && GUI_Controls.instance.window_open)
        {
            // Nothing here restores timeScale to 1.
            Time.timeScale = .01f;
        }
    }

}
