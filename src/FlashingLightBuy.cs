using UnityEngine;

/// <summary>
/// Same flicker as FlashingLight but with its own values for each light.
/// </summary>
public class FlashingLightBuy : MonoBehaviour {

    //properties
    public Light FlashLight;
    private float RandomNumber;
    public int FlashNumber;
    public int useFlashNumber;
    public Texture[] Cookies;

	// Use this for initialization
	void Start () {

        //Checks which Flashlight we have, this code is used in it's actual form everywhere but on the first level
        FlashNumber = PlayerPrefs.GetInt("FlasNumber");
        SetFlash();

    }

    /// <summary>
    /// Reapplied every frame, so a FlashNumber changed from elsewhere shows on the next frame.
    /// </summary>
    void Update()
    {
        //Check for a change at every frame

        SetFlash();

    }
	
	//Random number for the candle light animation
	void FixedUpdate () {
	
        RandomNumber = Random.value;

        if (RandomNumber <= 0.97f)
        {
            FlashLight.enabled = true;

        }
        else
        {
            FlashLight.enabled = false;

        }

	}

    //Sets the different values for each Flash light
    void SetFlash()
    {
        switch (FlashNumber)
        {

            //Normal CandleLight
            case 0:
                FlashLight.cookie = Cookies[FlashNumber];
                FlashLight.intensity = 5.9f;
                FlashLight.spotAngle = 70f;

                break;

            //Enhanced CandleLight
            case 1:
                FlashLight.cookie = Cookies[FlashNumber];
                FlashLight.intensity = 5.5f;
                FlashLight.spotAngle = 77f;

                break;

            //Normal FlashLight
            case 2:
                FlashLight.cookie = Cookies[FlashNumber];
                FlashLight.intensity = 4.4f;
                FlashLight.spotAngle = 76f;
             
                break;

            //Enhanced FlashLight
            case 3:
                FlashLight.cookie = Cookies[FlashNumber];
                FlashLight.intensity = 4.4f;
                FlashLight.spotAngle = 79f;

                break;
        }
    }
}
