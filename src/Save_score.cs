/*
 * Keeps the player's progress in one component that the scene's scripts share: Awake reads money,
 * mission, current car and owned cars from PlayerPrefs, and save_progress writes them back. Health
 * and Armor are neither read nor written, so each scene load starts them at 100 and 0.
 */
using UnityEngine;

public class Save_score : MonoBehaviour {

    public float Health = 100;
    public float Armor;
    public int Money;
    public int current_mission;
    public int current_car;
    public bool car1, car2, car3, car4, car5;

    void Awake()
    {//load the progress when the scene loads, a new player owns car1 only
        Money = PlayerPrefs.GetInt("Money");
        current_mission = PlayerPrefs.GetInt("current_mission");
        // Player_car_spawner indexes cars by current_car - 1.
        current_car = PlayerPrefs.GetInt("current_car", 1);
        car1 = PlayerPrefs.GetInt("car1", 1) == 1;
        car2 = PlayerPrefs.GetInt("car2") == 1;
        car3 = PlayerPrefs.GetInt("car3") == 1;
        car4 = PlayerPrefs.GetInt("car4") == 1;
        car5 = PlayerPrefs.GetInt("car5") == 1;
    }

    public void save_progress()
    {
        PlayerPrefs.SetInt("Money", Money);
        PlayerPrefs.SetInt("current_mission", current_mission);
        PlayerPrefs.SetInt("current_car", current_car);
        PlayerPrefs.SetInt("car1", car1 ? 1 : 0);
        PlayerPrefs.SetInt("car2", car2 ? 1 : 0);
        PlayerPrefs.SetInt("car3", car3 ? 1 : 0);
        PlayerPrefs.SetInt("car4", car4 ? 1 : 0);
        PlayerPrefs.SetInt("car5", car5 ? 1 : 0);
    }
}
