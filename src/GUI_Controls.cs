using UnityEngine;

/// <summary>
/// Drives the in-game overlay: the health and armor bars, the low-health buy button, the
/// reward-video buttons with their cooldowns, and the four windows that share one open flag.
/// </summary>
public class GUI_Controls : MonoBehaviour {

    /// <summary>
    /// Set by the first instance to run Awake; later copies do not replace it.
    /// </summary>
    public static GUI_Controls instance;

    //bars
    public UIProgressBar health_bar;
    public UIProgressBar armor_bar;

    //saves:
    public Save_score saves;

    //the animation for the start and end of the windows:
    public TweenScale window_animation;

    //the windows:
    public GameObject pause_window;
    public GameObject powerups_window;
    public GameObject cars_window;
    public GameObject shop_window;
    public GameObject Health_btn;
    public GameObject rewardVidCoinBtn;
    public GameObject rewardVidInvincBtn;
    public GameObject missionList;
    public GameObject missions;
    public GameObject minimap;
    private float rewardVidCoinTimer;
    private float rewardVidInvincTimer;
    private float rewardVidTimer = 120f;


    //GUI Branding
    public Main_structor_GUI Main;

    //Branding Manager
    public Branding_Manager BM;

    //the rest of the controls UI
    public GameObject controls_window;


    // !!! if open a window, some say =true
    public bool window_open;

    // bool check which window is opened now and which action we need do
    public bool cars_menu_clicked;
    public bool cars_menu_is_open;

    //is there a mission running GUI Call
    public bool missionActive;

    private void Awake()
    {
        //if the instance is already set , destroy this component
        if (instance != null)
        {
            // Only this component is removed, not its GameObject, and the early return keeps
            // instance pointing at the first one.
            Destroy(this);
            return;
        }

        instance = this;
    }

    void OnAwake()
    {
        window_animation.ResetToBeginning();
    }

    void Start() {
        // Resetting the tween makes the first Play start from its beginning state.
        window_animation.ResetToBeginning();

    }

    void Update() {
        
        //If RewardVid cool-down Active/Inactive
        if (rewardVidCoinTimer > 0f && !missionActive)
        {
            // The cooldown only counts down while no mission runs. Time.deltaTime follows
            // Time.timeScale, so with a window open at 0.01 it runs 100 times slower: 120 seconds
            // of cooldown would take 12000 real seconds.
            rewardVidCoinTimer -= Time.deltaTime;

            if (rewardVidCoinBtn.activeInHierarchy == true)
            {
                rewardVidCoinBtn.SetActive(false);
            }
        }
        else if (rewardVidCoinTimer <= 0f && rewardVidCoinBtn.activeInHierarchy == false && !missionActive)
        {
            rewardVidCoinBtn.SetActive(true);
        }
        else if (missionActive == true)
        {
            // During a mission the button is hidden every frame, whatever the cooldown.
            rewardVidCoinBtn.SetActive(false);
        }

        if (rewardVidInvincTimer > 0f && !missionActive)
        {
            rewardVidInvincTimer -= Time.deltaTime;

            if (rewardVidInvincBtn.activeInHierarchy == true)
            {
                rewardVidInvincBtn.SetActive(false);
            }
        }
        else if (rewardVidInvincTimer <= 0f && rewardVidInvincBtn.activeInHierarchy == false && !missionActive)
        {
            rewardVidInvincBtn.SetActive(true);
        }
        else if (missionActive == true)
        {
            rewardVidInvincBtn.SetActive(false);
        }

        //converting the bar progress:
        float OldValue_h = saves.Health;
        float OldMax_h = 100;
        float OldMin_h = 0;
        float NewMax_h = 1f;
        float NewMin_h = 0f;
        // Maps health from 0..100 onto the bar's 0..1, so 75 becomes 0.75. Nothing clamps here:
        // 150 would give 1.5.
        float NewValue_h = (((OldValue_h - OldMin_h) * (NewMax_h - NewMin_h)) / (OldMax_h - OldMin_h)) + NewMin_h;

        float OldValue_a = saves.Armor;
        float OldMax_a = 300;
        float OldMin_a = 0;
        float NewMax_a = 1f;
        float NewMin_a = 0f;
        // Same mapping for armor over 0..300, so 150 becomes 0.5.
        float NewValue_a = (((OldValue_a - OldMin_a) * (NewMax_a - NewMin_a)) / (OldMax_a - OldMin_a)) + NewMin_a;


        //updating the bars
        health_bar.value = NewValue_h;
        armor_bar.value = NewValue_a;
        //if less than 50, show the health buy btn, if higher, hide it:
        if (saves.Health < 50)
        {

            // The limit is strict: at exactly 50 health the button stays hidden.
            Health_btn.SetActive(true);
        }
        else
        {
            Health_btn.SetActive(false);
        }

    }

    public void rewardCoinBtn()
    {
        VideoAdHandler.instance.ShowAdvertisement();
        // 2 marks the coin reward. The invincibility button writes 3 to the same key, so the last
        // button pressed decides the stored value.
        PlayerPrefs.SetInt("RewardVideoReward", 2);
        // Starts a 120-second cooldown, which hides the button on the next Update.
        rewardVidCoinTimer = rewardVidTimer;
    }

    public void rewardInvincBtn()
    {
        VideoAdHandler.instance.ShowAdvertisement();
        PlayerPrefs.SetInt("RewardVideoReward", 3);
        rewardVidInvincTimer = rewardVidTimer;

    }
    //======================================================
    //		PAUSE MENU
    //======================================================
    public void pause_menu()
    {

        // Each menu method toggles. It opens its window if none is open, closes it if it is the
        // one showing, and otherwise swaps to it.
        Analytics.gua.sendEventHit("Pause Menu", "Button Clicked", null, -1);
        //if no window is open, open this one
        if (!window_open)
        {
            window_open = true;
            pause_window.SetActive(true);
            // Slows the game to 1% rather than stopping it, so time-driven code still advances
            // slowly.
            Time.timeScale = 0.01f;
            //play the start animation:
            start_animation();
        }
        else
        {
            //if it is active, close it, else , close any active windows and then set it to active
            if (pause_window.activeInHierarchy)
            {
                disable_windows();
                window_open = false;
                missions.SetActive(true);
                Time.timeScale = 1f;
                //play the end animation:
                rewind_animation();
            }
            else
            {
                // Closing every window first keeps at most one window active when switching.
                disable_windows();
                pause_window.SetActive(true);
                missions.SetActive(false);
                window_open = true;
                Time.timeScale = 0.01f;
                //play the start animation:
                start_animation();
            }
        }

    }

    //======================================================
    //		POWER UP MENU
    //======================================================
    public void power_up_menu()
    {
        Analytics.gua.sendEventHit("Power Up Menus", "Button Clicked", null, -1);

        //if no window is open, open this one
        if (!window_open)
        {
            window_open = true;
            missions.SetActive(false);
            powerups_window.SetActive(true);
            Time.timeScale = 0.01f;
            
            //play the start animation:
            start_animation();
        }
        else
        {
            //if it is active, close it, else , close any active windows and then set it to active
            if (powerups_window.activeInHierarchy)
            {
                disable_windows();
                window_open = false;
                missions.SetActive(true);
                Time.timeScale = 1f;
                //play the end animation:
                rewind_animation();
            }
            else
            {
                disable_windows();
                powerups_window.SetActive(true);
                window_open = true;
                missions.SetActive(false);
                Time.timeScale = 0.01f;
                //play the start animation:
                start_animation();
            }
        }

    }

    //======================================================
    //		PLAYER CARS MENU
    //======================================================
    public void cars_menu()
    {
        Analytics.gua.sendEventHit("Cars Menu", "Button Clicked", null, -1);
        
        //if no window is open, open this one
        if (!window_open)
        {
            // The car window leaves Time.timeScale as it is here. In the switch branch it sets it
            // to 1, so the game keeps running at full speed.
            window_open = true;
            missions.SetActive(false);
            cars_window.SetActive(true);
            BM.call_applovin(false);
            //play the start animation:
            start_animation();
        }
        else
        {
            //if it is active, close it, else , close any active windows and then set it to active
            if (cars_window.activeInHierarchy)
            {
                disable_windows();
                window_open = false;
                missions.SetActive(true);
                Time.timeScale = 1f;

                //play the end animation:
                rewind_animation();

            }
            else
            {
                disable_windows();
                cars_window.SetActive(true);
                window_open = true;
                missions.SetActive(false);
                Time.timeScale = 1f;
                BM.call_applovin(false);
                //play the start animation:
                start_animation();
            }
        }

    }

    //======================================================
    //		IN APP PURCHASES MENU
    //======================================================
    public void shop_menu()
    {
        Analytics.gua.sendEventHit("In app Shop Opened", "Button Clicked", null, -1);

        //if no window is open, open this one
        if (!window_open)
        {
            window_open = true;
            missions.SetActive(false);
            shop_window.SetActive(true);
            Time.timeScale = 0.01f;
            //play the start animation:
            start_animation();
        }
        else
        {
            //if it is active, close it, else , close any active windows and then set it to active
            if (shop_window.activeInHierarchy)
            {
                disable_windows();
                window_open = false;
                missions.SetActive(true);
                Time.timeScale = 1f;
                //play the end animation:
                rewind_animation();
            }
            else
            {
                disable_windows();
                shop_window.SetActive(true);
                window_open = true;
                missions.SetActive(false);
                Time.timeScale = 0.01f;
                //play the start animation:
                start_animation();
            }
        }
    }



    //======================================================
    //		OTHER FUNCTIONS OF GUI
    //======================================================


    //disables all the gui windows
    public void disable_windows()
    {

        // All four windows are turned off without checking which one is open.
        Destroy(GameObject.Find("housead(Clone)"));
       
        pause_window.SetActive(false);
        powerups_window.SetActive(false);
        cars_window.SetActive(false);
        shop_window.SetActive(false);

    }


    //the animation start:
    public void start_animation()
    {
        // Loads a prefab by name from a Resources folder each time a window opens.
        Instantiate(Resources.Load("housead"));
        Main.update_interface();
        // The driving controls and minimap stay hidden while a window is shown; rewind_animation
        // turns them back on.
        controls_window.SetActive(false);
        minimap.SetActive(false);
        window_animation.Play();
    }


    //the animation end:
    public void rewind_animation()
    {
        // Controls come back before the closing tween plays, not after it ends.
        controls_window.SetActive(true);
        minimap.SetActive(true);
        //play it in reverse:
        window_animation.PlayReverse();


    }








    //======================================================
    //		CARS / VEHICLE MENU FUNCTIONS
    //======================================================

    public void select_car1()
    {

        // Only unlocked cars can be chosen; pressing a locked one does nothing. The spawner is
        // looked up by name on every call, so an object with that name must be active.
        if (saves.car1)
        {

            saves.current_car = 1;
            GameObject.Find("Player_Car_spawner").GetComponent<Player_car_spawner>().spawn_car();
        }
    }

    public void select_car2()
    {

        if (saves.car2)
        {

            saves.current_car = 2;
            GameObject.Find("Player_Car_spawner").GetComponent<Player_car_spawner>().spawn_car();
        }
    }

    public void select_car3()
    {

        if (saves.car3)
        {

            saves.current_car = 3;
            GameObject.Find("Player_Car_spawner").GetComponent<Player_car_spawner>().spawn_car();
        }
    }

    public void select_car4()
    {

        if (saves.car4)
        {

            saves.current_car = 4;
            GameObject.Find("Player_Car_spawner").GetComponent<Player_car_spawner>().spawn_car();
        }
    }

    public void select_car5()
    {

        if (saves.car5)
        {

            saves.current_car = 5;
            GameObject.Find("Player_Car_spawner").GetComponent<Player_car_spawner>().spawn_car();
        }
    }



}
