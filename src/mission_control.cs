/*
 * Keeps one mission active at a time from the saved mission number and switches the free-roam UI
 * around it. reset_missions reads saves.current_mission, disables every mission object, then
 * enables the one matching the number. Update shows or hides markers, the mission list and the
 * abort button from mission_active each frame. Mission failure runs through the "player_dead"
 * PlayerPrefs flag: abort_mission sets it, and the next Update shows a failed status with zero
 * money, calls call_applovin and saves.
 */
using UnityEngine;
using Thinksquirrel.Fluvio;



public class mission_control : MonoBehaviour
{

    public GameObject mission_sta;
    public Save_score saves;
    /// <summary>
    /// Drives the UI toggles in Update; set by reset_missions and cleared by abort_mission and the
    /// last checkpoint.
    /// </summary>
    public bool mission_active;
    /// <summary>
    /// Local copy of saves.current_mission taken in reset_missions; 0 means none, 1 is the
    /// tutorial, and 2 to 19 select the city missions.
    /// </summary>
    public int current_mission;

    public GameObject missions_list;
    public GameObject missions_markers;
    public GameObject prop_markers;

    public GameObject tutorial_mission;

    // first city
    public GameObject mission1_1;
    public GameObject mission1_2;
    public GameObject mission1_3;
    public GameObject mission1_4;
    public GameObject mission1_5;

    // second city
    public GameObject mission2_1;
    public GameObject mission2_2;
    public GameObject mission2_3;
    public GameObject mission2_4;
    public GameObject mission2_5;

    // third city
    public GameObject mission3_1;
    public GameObject mission3_2;
    public GameObject mission3_3;

    // fourth city
    public GameObject mission4_1;
    public GameObject mission4_2;
    public GameObject mission4_3;
    public GameObject mission4_4;
    public GameObject mission4_5;


    public GameObject abort_btn;


    public Branding_Manager BM;


    void Start()
    {
        // Also sets mission_active from the saved number before the first Update runs.
        reset_missions();
        BM = GameObject.Find("Game_Manager").GetComponent<Branding_Manager>();
       

    }

    public void reset_missions()
    {
        // Every reset restores full health and clears armor, whether or not a mission starts.
        saves.Health = 100;
        saves.Armor = 0;
        // Disabling all missions first ensures only the one chosen below stays enabled.
        deactivate_mission();

        current_mission = saves.current_mission;

        Damage_indicator Police = GameObject.Find("Police").GetComponent<Damage_indicator>();
        // Immunity is cleared on each reset and only re-enabled for the tutorial.
        Police.emune = false;

        if (current_mission == 0)
        {
            mission_active = false;
        }
        if (current_mission == 1)
        {
            tutorial_mission.SetActive(true);
            mission_active = true;
            Police.emune = true;
        }
        // Numbers map in order: 2 to 6 are the first city, 7 to 11 the second, 12 to 14 the third,
        // 15 to 19 the fourth; for example 9 enables mission2_3. Any other number enables nothing
        // and leaves mission_active as it was.
        if (current_mission == 2)
        {
            mission1_1.SetActive(true);
            mission_active = true;
        }
        if (current_mission == 3)
        {
            mission1_2.SetActive(true);
            mission_active = true;
        }
        if (current_mission == 4)
        {
            mission1_3.SetActive(true);
            mission_active = true;
        }
        if (current_mission == 5)
        {
            mission1_4.SetActive(true);
            mission_active = true;
        }
        if (current_mission == 6)
        {
            mission1_5.SetActive(true);
            mission_active = true;
        }
        if (current_mission == 7)
        {
            mission2_1.SetActive(true);
            mission_active = true;
        }
        if (current_mission == 8)
        {
            mission2_2.SetActive(true);
            mission_active = true;
        }
        if (current_mission == 9)
        {
            mission2_3.SetActive(true);
            mission_active = true;
        }
        if (current_mission == 10)
        {
            mission2_4.SetActive(true);
            mission_active = true;
        }
        if (current_mission == 11)
        {
            mission2_5.SetActive(true);
            mission_active = true;
        }
        if (current_mission == 12)
        {
            mission3_1.SetActive(true);
            mission_active = true;
        }
        if (current_mission == 13)
        {
            mission3_2.SetActive(true);
            mission_active = true;
        }
        if (current_mission == 14)
        {
            mission3_3.SetActive(true);
            mission_active = true;
        }
        if (current_mission == 15)
        {
            mission4_1.SetActive(true);
            mission_active = true;
        }
        if (current_mission == 16)
        {
            mission4_2.SetActive(true);
            mission_active = true;
        }
        if (current_mission == 17)
        {
            mission4_3.SetActive(true);
            mission_active = true;
        }
        if (current_mission == 18)
        {
            mission4_4.SetActive(true);
            mission_active = true;
        }
        if (current_mission == 19)
        {
            mission4_5.SetActive(true);
            mission_active = true;
        }
    }

    void Update()
    {
        if (mission_active)
        {
            missions_markers.SetActive(false);
            prop_markers.SetActive(false);
            // The tutorial, mission 1, cannot be aborted.
            if (current_mission == 1)
            {
                abort_btn.SetActive(false);
            }
            else
            {
                abort_btn.SetActive(true);
            }
            missions_list.SetActive(false);
            GUI_Controls.instance.missionActive = true;
        }
        else
        {
            missions_markers.SetActive(true);
            prop_markers.SetActive(true);
            abort_btn.SetActive(false);
            missions_list.SetActive(true);
            GUI_Controls.instance.missionActive = false;
        }

        // Polled every frame; clearing the flag first makes the failure screen and save run once
        // per death or abort.
        if (PlayerPrefs.GetInt("player_dead") == 1)
        {
            BM.call_applovin(true);

            PlayerPrefs.SetInt("player_dead", 0);
            mission_sta.SetActive(true);
            mission_sta.GetComponent<Mission_status>().complete = false;
            mission_sta.GetComponent<Mission_status>().money_earned = 0;
            saves.save_progress();
        }
    }


    public void abort_mission()
    {
        mission_active = false;
        // Zeroing the saved mission before reset_missions means no mission is re-enabled and
        // mission_active stays false.
        saves.current_mission = 0;
        reset_missions();
        // Setting this flag routes the abort through the same failure screen Update shows for a
        // death.
        PlayerPrefs.SetInt("player_dead", 1);
    }

    public void deactivate_mission()
    {
        tutorial_mission.SetActive(false);
        mission1_1.SetActive(false);
        mission1_2.SetActive(false);
        mission1_3.SetActive(false);
        mission1_4.SetActive(false);
        mission1_5.SetActive(false);
        mission2_1.SetActive(false);
        mission2_2.SetActive(false);
        mission2_3.SetActive(false);
        mission2_4.SetActive(false);
        mission2_5.SetActive(false);
        mission3_1.SetActive(false);
        mission3_2.SetActive(false);
        mission3_3.SetActive(false);
        mission4_1.SetActive(false);
        mission4_2.SetActive(false);
        mission4_3.SetActive(false);
        mission4_4.SetActive(false);
        mission4_5.SetActive(false);
    }
}
