/*
 * Shows the end-of-mission screen. On the first Update after the panel is enabled, it shows the
 * completed or failed view based on complete, writes the earnings label, saves progress and hides
 * the main GUI. It then sets finished so this runs only once. close_this clears finished, then
 * either pays out and returns to the main GUI or, after a failure, reloads the scene. While
 * invincible is set, Update keeps the player's immunity flag on.
 */
using UnityEngine;
using System.Collections;

public class Mission_status : MonoBehaviour {
	public static Mission_status instance;
	public GameObject Main_GUI;
	public Save_score saves;
	public int money_earned;
	public UILabel money;
	public GameObject comp_s, failed_s;
	public bool complete;
	public GameObject rating;
	public GameObject videoAdButton;
	public TweenScale but;
	public GameObject controls;
    public bool finished;
    public bool invincible;
    public Damage_indicator player_health;
	
	[HideInInspector]
	public int temp_money_earned; //save the money earned the first time to show an ad
	// Use this for initialization
	
	void Awake ()
	{
		if (instance != null) {
			Destroy (this);
		}
		instance = this;
	}
	
	void Start ()
	{
        finished = false;
        // Hidden at start, so the result logic in Update runs only once something reactivates this
        // object.
        gameObject.SetActive (false);
        player_health = GameObject.Find ("Police").GetComponent<Damage_indicator>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!finished) {
			if (complete) {
				StartCoroutine (showHouseAdCompleted ());
				rating.SetActive (true);
				comp_s.SetActive (true);
				failed_s.SetActive (false);
				// The reward-video button is shown only if an incentivized ad is ready at the
				// moment the result appears.
				if (Heyzap.HZIncentivizedAd.IsAvailable ()) {
					videoAdButton.SetActive (true);
				} else {
					videoAdButton.SetActive (false);
				}
				
				invincible = false;
			} else {
				StartCoroutine (showHouseAdFailed ());
				comp_s.SetActive (false);
				failed_s.SetActive (true);
				rating.SetActive (false);
				invincible = false;
			}
			
			money.text = "Money Earned: " + money_earned;
			saves.save_progress ();

			if (gameObject.activeInHierarchy) {
				Main_GUI.SetActive (false);
			}
			

			finished = true;
		}

        // Sets immunity only when it has been cleared, so the log fires once per change rather
        // than every frame.
        if (invincible && player_health.emune == false)
        {
            player_health.emune = true;
            Debug.Log("emune: " + player_health.emune);
        }

	}
	
	IEnumerator showHouseAdFailed()
	{
		yield return new WaitForSeconds(4);
	}
	
	IEnumerator showHouseAdCompleted()
	{
		yield return new WaitForSeconds(4);
	}
	
	public void showRewardVid ()
	{
		VideoAdHandler.instance.ShowAdvertisement ();
		PlayerPrefs.SetInt ("RewardVideoReward", 1); //This tells the game to give the user the double reward after watching the rewarded video
		temp_money_earned = money_earned;
	}
	
	public void show_continue_btn ()
	{
		// Skipped while the rating popup is open; close_rating_pop_up hides the popup first so the
		// tween can play.
		if (!rating.gameObject.activeInHierarchy) {
			but.ResetToBeginning ();
			but.Play ();
		}
	}
	
	public void stop_continue_btn ()
	{
			but.ResetToBeginning ();
	}
	
	public void close_rating_pop_up ()
	{
		comp_s.SetActive (true);
		rating.SetActive (false);
		show_continue_btn ();
	}
	
	public void close_this ()
	{
        finished = false;
		if (complete) {
			Analytics.gua.sendEventHit("Mission " + saves.current_mission, "Completed", null, -1);
			if (PlayerPrefs.GetInt ("MissionCompleteRewardVid") == 1) { // allows the user to get more money if they watch an ad after completing the mission!
				// For example, 50 earned adds 100 while the flag is 1, and clearing the flag
				// limits the bonus to one payout.
				saves.Money += money_earned * 2;
				PlayerPrefs.SetInt ("MissionCompleteRewardVid", 0);
			} else {
				saves.Money += money_earned;
			}
			
			saves.current_mission = 0;
			saves.save_progress ();
			
			Main_GUI.SetActive (true);
			gameObject.SetActive (false);
			rating.SetActive (false);
		}
		else {
			Analytics.gua.sendEventHit("Mission " + saves.current_mission, "Failed", null, -1);
			
			// A failed mission restarts by reloading the current scene rather than returning to
			// the main GUI.
			Application.LoadLevel (Application.loadedLevel);
		}

	}
}
