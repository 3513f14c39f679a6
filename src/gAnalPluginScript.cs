using UnityEngine;

/// <summary>
/// Logs the loaded scene name as a screen view when an analytics instance exists.
/// </summary>
public class gAnalPluginScript : MonoBehaviour{

	// Use this for initialization
	void Start () {
	     //google analytics
        if (GoogleAnalytics.instance)
            GoogleAnalytics.instance.LogScreen(Application.loadedLevelName);
	}
}
