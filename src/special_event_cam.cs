/*
 * Plays a mission's special ending: the main camera is switched off and an explosion shown. After
 * two waits of timer_to_go seconds each (e.g. 3 seconds gives 6), the camera returns,
 * call_applovin runs, this object disables itself and missions reset.
 */
using UnityEngine;
using System.Collections;

public class special_event_cam : MonoBehaviour
{

    public GameObject main_cam;
    public GameObject explosion;
    public float timer_to_go;
    public Branding_Manager BM;

    public void start_special()
    {
        main_cam.SetActive(false);
        explosion.SetActive(true);
        StartCoroutine(wait_a_bit(timer_to_go));
        
    }

    IEnumerator wait_a_bit(float s)
    {
        yield return new WaitForSeconds(s);
        explosion.SetActive(true);
        yield return new WaitForSeconds(s);
        explosion.SetActive(false);
        main_cam.SetActive(true);
        BM = GameObject.Find("Game_Manager").GetComponent<Branding_Manager>();
        BM.call_applovin(true);
        this.gameObject.SetActive(false);
        GameObject.Find("Missions").GetComponent<mission_control>().reset_missions();

    }
}
