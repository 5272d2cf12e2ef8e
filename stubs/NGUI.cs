// Stand-in for the NGUI widgets (a UI library that can't be had here): a small working replacement
// with the members that src/ calls. TweenScale runs on unscaled time, as its callers slow the game.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UIProgressBar : MonoBehaviour
{
    public float value;
}

public class TweenScale : MonoBehaviour
{
    public Vector3 from = new Vector3(0, 0, 0);
    public Vector3 to = new Vector3(1, 1, 1);
    public float duration = 0.3f;
    public float factor;
    int direction;

    public void Play() { direction = 1; }
    public void PlayReverse() { direction = -1; }

    public void ResetToBeginning()
    {
        factor = 0;
        transform.localScale = from;
    }

    void Update()
    {
        if (direction == 0) return;
        factor += direction * Time.unscaledDeltaTime / duration;
        if (factor >= 1 || factor <= 0) { factor = factor >= 1 ? 1 : 0; direction = 0; }
        transform.localScale = Vector3.Lerp(from, to, factor);
    }
}
