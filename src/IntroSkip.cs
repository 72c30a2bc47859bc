using UnityEngine;

public class IntroSkip : MonoBehaviour {
    //When the player reads the messege and taps it he goes to the next scene, the Main Menu


	// Use this for initialization
	void Start () {
	
	

	}
	
	// Update is called once per frame
    //Used for input
	void Update () {

        // Reacts only to a single finger. Multi-touch is ignored.
        if (Input.touchCount == 1)
        {

            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                RaycastHit rh = new RaycastHit();
                // The intro is left only when the first collider under the tap has this object's
                // name.
                if (Physics.Raycast(ray, out rh))
                {

                    //If he taps the screen he proceeds to the next scene
                    if (rh.collider.name == this.name)
                    {
                    Application.LoadLevel("MainMenu");
                    }
                 
                }
            }
        }
	
    }
}
