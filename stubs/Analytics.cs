// Stand-in for the analytics service (not rebuilt): logs each event hit.
public class Analytics
{
    public static readonly Analytics gua = new Analytics();

    public void sendEventHit(string category, string action, string label, int value)
    {
        UnityEngine.Debug.Log("Analytics: " + category + " / " + action);
    }
}
