using UnityEngine;

public class IntroTrigger : MonoBehaviour {

    private DoneSceneFadeInOut ds;
    public bool TriggerScene;


	// Use this for initialization
	void Start () {

        ds = FindObjectOfType(typeof(DoneSceneFadeInOut)) as DoneSceneFadeInOut;
	
	}
	
	// Update is called once per frame
	void Update () {

	    //Used for the transition, from the intro to the game itself. 
        if (TriggerScene)
        {

            // EndScene starts the fade out that loads the next level. The flag is cleared so it
            // fires once per setting.
            ds.EndScene();
            TriggerScene = false;


        }
	
	}
}
