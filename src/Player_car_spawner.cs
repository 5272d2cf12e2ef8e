using UnityEngine;

public class Player_car_spawner : MonoBehaviour {

    public Save_score saves;
    public GameObject[] cars;//car1..car5

    void Start()
    {
        spawn_car();
    }

    public void spawn_car()
    {//show the current car at the spawner and hide the others
        for (int i = 0; i < cars.Length; i++)
        {
            cars[i].SetActive(i == saves.current_car - 1);
        }
        // current_car runs from 1 to cars.Length; car 1 is cars[0].
        cars[saves.current_car - 1].transform.position = transform.position;
    }
}
