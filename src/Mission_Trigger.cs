using UnityEngine;

/// <summary>
/// A mission marker: the player or a car entering it starts its mission.
/// </summary>
public class Mission_Trigger : MonoBehaviour {

    public int mission_number;//1 the tutorial, 2..19 the missions

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "Police" || other.transform.tag == "Car Collider")
        {
            mission_control missions = GameObject.Find("Missions").GetComponent<mission_control>();
            missions.saves.current_mission = mission_number;
            missions.reset_missions();
        }
    }
}
