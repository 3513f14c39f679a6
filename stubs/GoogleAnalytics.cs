// Stand-in for the Google Analytics plug-in: no network here; a screen view is a line on standard
// output. The scene object becomes the instance when it wakes.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour {
    public static GoogleAnalytics instance;

    void Awake()
    {
        instance = this;
    }

    public void LogScreen(string title) { Debug.Log("Analytics: screen " + title); }
}
