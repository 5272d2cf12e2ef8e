using UnityEngine;

/// <summary>
/// Holds only the target; the scene sets it to Police's transform.
/// </summary>
public class Game_Manager : MonoBehaviour {

    public Transform Target_toshootAt;//the player that the enemies aim at
}
