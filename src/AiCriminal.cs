using UnityEngine;
using UnityEngine.AI;//Unity engine AI API

/// <summary>
/// Enemy that stands by, aims or crouches when the player is within detection range, and fires
/// within shooting range.
/// </summary>
public class AiCriminal : MonoBehaviour {

    public GameObject detection_arrow;
    public Animation_Control Ani_c;//anination Controller Script
    public Game_Manager Manager;
    public GameObject player;//player gameobject

    public float detection_dist;
    public float shooting_dist;

    public bool in_cover;                                       // see in cover or not?
    public bool detected;                                       // detected or not?
    public bool shooting;
    public bool patrolling_enemy;

    public Shooting shoot_s;

    private void Start()
    {
        detection_arrow.SetActive(false);
        Ani_c.start_animation("Standby");

        Manager = GameObject.Find("Game_Manager").GetComponent<Game_Manager>();
        if (!Manager)
        {
            return;
        }

        player = Manager.Target_toshootAt.gameObject;
    }

    private void Update()
    {

         float dist = Vector3.Distance(transform.position, player.transform.position);// Get the Distance betweenn both

         // Any nonzero "player_dead" value sends the enemy to standby and stops firing.
         if(PlayerPrefs.GetInt("player_dead")==0)
         {
            // Distance bands, for example shooting_dist 10 and detection_dist 30: at 20 it only
            // aims, at 10 or less it fires, at 30 or more it stands by.
            if (dist > shooting_dist && dist < detection_dist)
            {//if the player is within the distance
                detected = true;
                shooting = false;
                shoot_s.shooting = false;
                shoot_s.muzzle.SetActive(false);
            }
             else if (dist <= shooting_dist)
            {//if the player is close to AI shoot

                shooting = true;
                detected = true;
                shoot_s.targete = player;
                shoot_s.shoot_gun();
             }
             else
            {//Come back to Standby state if the player is gone
                shoot_s.muzzle.SetActive(false);
                shooting = false;
                detected = false;
            }

            // This runs after the distance checks so the animation matches this frame's detected
            // flag.
            if (detected)
            { // if he detects the player
                transform.LookAt(player.transform);//turn towards the player if detected
                if (in_cover)
                {// if he;s in cover do crouch on the corner
                    Ani_c.start_animation("Crouch");
                }
                else
                {// stand up and aim on the player
                    Ani_c.start_animation("standing_aim 1");
                }
            }
            else
            {
                Ani_c.start_animation("Standby");
            }
        }
        else
        {//If player is dead stay Standby
            shoot_s.muzzle.SetActive(false);
            Ani_c.start_animation("Standby");
            shoot_s.shooting = false;
            shooting = false;
            detected = false;
        }
    }

    public void stop_in_cover()
    {//reset the in_cover boolean
        Debug.Log("should Stop");
        in_cover = false;
    }
    public void focus_on_target(bool F)
    {
        if(F){
            detection_arrow.SetActive(true);
        }
        else{
            detection_arrow.SetActive(false);
        }
    }

   

    void OnCollisionEnter(Collision other)
    {
        // Colliders without a Rigidbody never do damage.
        if (!other.transform.GetComponent<Rigidbody>()){
            return;
        }
        print(other.transform.GetComponent<Rigidbody>().velocity.magnitude);

         // The speed measured is the other body's, above 4 units per second, so armor gives no
         // protection from a fast impact.
         if(other.transform.GetComponent<Rigidbody>().velocity.magnitude>4){
            Damage_indicator health_b=transform.GetComponent<Damage_indicator>();
			health_b.Armor=0;
			health_b.health=0;
			health_b.apply_damage(0);

        }
    }
}
