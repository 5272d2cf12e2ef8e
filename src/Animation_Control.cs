/*
 * Plays a clip by name on the Animation held in anim.
 */
using UnityEngine;

public class Animation_Control : MonoBehaviour {

    public Animation anim;//the model's animation

    public void start_animation(string clip)
    {
        anim.Play(clip);
    }
}
