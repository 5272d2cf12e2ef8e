// Stand-in for the WelbeVel cross-promotion and interstitial ad plug-ins (ad services, not rebuilt):
// each logs what it would show.
namespace WelbeVel
{
    public class MoreGamesManager
    {
        public void Show() { UnityEngine.Debug.Log("More games shown"); }
    }

    public class AdsHandler : Common.Singleton<AdsHandler>
    {
        public void LoadAd() { UnityEngine.Debug.Log("Interstitial ad loaded"); }
    }

    public class ShowAdOnLoad { }
}

namespace WelbeVel.Common
{
    public class Singleton<T> where T : new()
    {
        public static readonly T Instance = new T();
    }
}
