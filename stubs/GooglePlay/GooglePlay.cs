// Stand-in for the Google Play plug-in: Connect() connects at once, UnlockAchievementById records
// the id and ShowAchievementsUI records that it was shown. No sign-in service is reached.
using System.Collections.Generic;

namespace SA.Common.Pattern
{
    public class Singleton<T> where T : new()
    {
        static T instance;
        public static T Instance { get { if (instance == null) instance = new T(); return instance; } }
    }
}

public enum GPConnectionState { STATE_UNCONFIGURED, STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }

public class GooglePlayConnection : SA.Common.Pattern.Singleton<GooglePlayConnection>
{
    public static GPConnectionState State { get; private set; } = GPConnectionState.STATE_DISCONNECTED;

    public void Connect() { State = GPConnectionState.STATE_CONNECTED; }

    // A fresh start (Engine.Reset) begins disconnected, with nothing reported or shown.
    internal static void Reset()
    {
        State = GPConnectionState.STATE_DISCONNECTED;
        GooglePlayManager.Instance.unlocked.Clear();
        GooglePlayManager.Instance.achievementsShown = 0;
    }
}

public class GooglePlayManager : SA.Common.Pattern.Singleton<GooglePlayManager>
{
    public readonly List<string> unlocked = new List<string>();
    public int achievementsShown;

    public void UnlockAchievementById(string achievementId) { unlocked.Add(achievementId); }
    public void ShowAchievementsUI() { achievementsShown++; }
}
