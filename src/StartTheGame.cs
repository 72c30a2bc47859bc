using UnityEngine;


public class StartTheGame : MonoBehaviour {

    //Used for the Analytics
    private GoogleAnalytics GA;

	// Use this for initialization
	void Start () {

        //Tracks the start Screen
        GA = FindObjectOfType(typeof(GoogleAnalytics)) as GoogleAnalytics;
        // Analytics is optional. The screen is only logged if a GoogleAnalytics object exists.
        if (GA != null)
        {
            GA.LogScreen("Asylum - StartScreen");
        }

	}

    //Loads the first level of the game once the player collides with this
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Application.LoadLevel("Level 1");
        }
    }
}
