using UnityEngine;

public class Shooting : MonoBehaviour {

    public bool shooting;
    public GameObject muzzle;
    public GameObject targete;//what is shot at
    public float fire_rate = 0.5f;//seconds between shots
    public float damage = 10;
    private float next_shot;

    public void shoot_gun()
    {//called every frame while the target is in range
        muzzle.SetActive(true);
        shooting = true;
        // fire_rate 0.5 allows at most two hits a second in game time, so 10 damage each gives 20
        // per second.
        if (Time.time >= next_shot)
        {
            next_shot = Time.time + fire_rate;
            targete.GetComponent<Damage_indicator>().apply_damage(damage);
        }
    }
}
