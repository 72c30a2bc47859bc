using UnityEngine;

//Flasher For the Game
public class FlashingLight : MonoBehaviour {

    //properties
    public Light FlashLight;
    private float RandomNumber;
    public int FlashNumber;
    public Texture[] Cookies;

	// Use this for initialization
	void Start () {

        //Checks which Flashlight we have, this code is used in it's actual form on the lvl1 where we only have the candle
        FlashNumber = PlayerPrefs.GetInt("FlasNumber");
        // Reads the saved light choice; an unset key gives 0, the candle. The key name must match
        // exactly where it is written.
        SetFlash();

	}
	
	// Update is called once per frame
    //Activates or deactivates the light randoml
	void FixedUpdate () {
        RandomNumber = Random.value;
        // Off on about 3% of physics steps, around 1.5 flickers a second at 50 Hz.
        if (RandomNumber <= 0.97f)
        {
            FlashLight.enabled = true;

        }
        else
        {
            FlashLight.enabled = false;

        }
	
	}

    //Checks with cookei we have selected and applies it, then sets the light
    //the values, etc
    void SetFlash()
    {
        // FlashNumber indexes Cookies, so the array needs at least FlashNumber+1 entries. Values
        // outside 0 to 3 leave the light as set in the inspector.
        switch (FlashNumber)
        {
            //CandleLight normal state
            case 0:
                FlashLight.cookie = Cookies[FlashNumber];
                FlashLight.intensity = 4.5f;
                FlashLight.spotAngle = 77f;

                break;

            //CandleLight Enhanced
            case 1:
                FlashLight.cookie = Cookies[FlashNumber];
                FlashLight.intensity = 5.5f;
                FlashLight.spotAngle = 77f;

                break;

            //FlashLight Normal
            case 2:
                FlashLight.cookie = Cookies[FlashNumber];
                FlashLight.intensity = 4.6f;
                FlashLight.spotAngle = 54f;

                break;

            //FlashLight Enhance
            case 3:
                FlashLight.cookie = Cookies[FlashNumber];
                FlashLight.intensity = 4.6f;
                FlashLight.spotAngle = 54f;

                break;
        }
    }
}
