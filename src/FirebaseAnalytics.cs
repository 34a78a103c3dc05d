/*
 * Forwards Firebase Analytics calls to an Android plugin object through LanletraPlugin, creating
 * the shared instance lazily on first request. Initialization passes the current Unity activity
 * and runs only on Android. Event logging calls the plugin on any platform.
 */
using UnityEngine;

public class FirebaseAnalytics : MonoBehaviour {

    static FirebaseAnalytics _instance = null;

    public static FirebaseAnalytics Instance()
    {
        if(_instance == null)
        {
            _instance = new FirebaseAnalytics ();
        }
        return _instance;
    } 

    public void InitializeFirebaseAnalytics()
    {
        if (Application.platform == RuntimePlatform.Android) 
        {
            using (AndroidJavaClass mainActivity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject mainContext = mainActivity.GetStatic<AndroidJavaObject> ("currentActivity"))
                LanletraPlugin.pluginObject.Call ("InitializeFirebaseAnalytics", mainContext);
        }
    }

    public void logEventFA(AndroidJavaObject parameter)
    {
        LanletraPlugin.pluginObject.Call ("logEvent", parameter);
    }
}
