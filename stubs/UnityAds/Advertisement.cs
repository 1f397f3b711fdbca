// Stand-in for Unity Ads: there is no ad network here, so Show answers ShowResult.Failed on the
// next frame through the options' result callback.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static string gameId { get; private set; }
        public static bool isInitialized { get { return gameId != null; } }
        public static int shown { get; private set; }

        public static void Initialize(string id) { gameId = id; }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            shown++;
            Engine.Post(() => showOptions?.resultCallback?.Invoke(ShowResult.Failed));
        }
    }
}
