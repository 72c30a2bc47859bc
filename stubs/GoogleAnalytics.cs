// Stand-in for the Google Analytics plug-in: the service cannot be reached, so a screen's title
// only goes to the log. No network.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour {

    public void LogScreen(string title)
    {
        Debug.Log(title);
    }
}
