// Stand-in for the Heyzap reward-video service (an ad service, not rebuilt). Show plays the fetched
// video; the player then watches it to the end or closes it early, which the host reports through
// Finish, and only then does the result reach the listener.
namespace Heyzap
{
    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        static bool fetched, playing;
        static AdDisplayListener listener;

        public static void Fetch() { fetched = true; }
        public static bool IsAvailable() { return fetched; }
        public static void SetDisplayListener(AdDisplayListener l) { listener = l; }

        public static void Show()
        {
            if (!fetched) return;
            fetched = false;
            playing = true;
            UnityEngine.Debug.Log("Reward video playing");
        }

        public static void Finish(bool watched)
        {
            if (!playing) return;
            playing = false;
            listener(watched ? "incentivized_result_complete" : "incentivized_result_incomplete", "default");
        }
    }
}
