/*
 * Checkpoint trigger for a mission, reacting when the player's car or the object named Police
 * enters it. An ordinary checkpoint sends its description to the tutorial GUI and enables the next
 * setup object. The last checkpoint opens the mission status screen as complete with
 * money_to_earn, clears the active mission in mission_control and saves. It then either plays a
 * special ending through special_event_cam, or calls Branding_Manager.call_applovin and resets
 * missions directly. Leaving the trigger disables it.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;

public class info_trigger : MonoBehaviour
{

    public string mission_description;
    public Tutorial_script msg_GUI;
    public GameObject mission_setup;

    public bool last_checkpoint;
    public bool car_checkpoint;
    public GameObject mission_sta;

    public int money_to_earn;

    public bool special_ending;
    public special_event_cam special_ending_movie;
    public GameObject special_event_object;

    public Branding_Manager BM;
    public Save_score saves;

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "Police" || other.transform.tag == "Car Collider")
        {
            if (last_checkpoint)
            {


                mission_sta.SetActive(true);
                mission_sta.GetComponent<Mission_status>().complete = true;
                mission_sta.GetComponent<Mission_status>().money_earned = money_to_earn;
                mission_sta.GetComponent<Mission_status>().show_continue_btn();
                msg_GUI.finished();
                GameObject.Find("Missions").GetComponent<mission_control>().mission_active = false;
                // current_mission is zeroed before save_progress and reset_missions, so the saved
                // progress and the reset both see no mission running.
                GameObject.Find("Missions").GetComponent<mission_control>().saves.current_mission = 0;

                saves.save_progress();

                if (special_ending)
                {
                    special_event_object.SetActive(true);
                    special_ending_movie.start_special();
                }
                else
                {

                    BM = GameObject.Find("Game_Manager").GetComponent<Branding_Manager>();
                    BM.call_applovin(true);

                    GameObject.Find("Missions").GetComponent<mission_control>().reset_missions();
                }
                this.gameObject.SetActive(false);
            }
            else
            {
                msg_GUI.Send_Mission(mission_description, this.GetComponent<Mission_Trigger>());
                mission_setup.SetActive(true);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.transform.name == "Police" || other.transform.tag == "Car Collider")
        {
            this.gameObject.SetActive(false);

        }
    }
}
