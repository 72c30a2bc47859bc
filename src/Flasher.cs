using UnityEngine;

//Flasher code for the flash levels themselves
public class Flasher : MonoBehaviour {

    private float RandomNumber;

    void FixedUpdate () {

        //Based on the a randomly generated value between 0 and 1, it decides wether to activate the light or not
        RandomNumber = Random.value;
        
        // Shown on about 1% of physics steps, roughly once every two seconds at 50 steps per
        // second.
        if(RandomNumber <= 0.99f)
        {
            renderer.enabled = false;
        }else
        {
            renderer.enabled = true;
        }
	
	}
}
