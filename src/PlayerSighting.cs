using UnityEngine;

//The code that handles whats in the crosshair screen
public class PlayerSighting : MonoBehaviour {

    public static Collider collider1  = new Collider();
    public RaycastHit hit;

    Ray ray;
    Vector3 screenCentre;

    LayerMask layerMask;
    public float maxDistance = 15f;

    public bool icanSeeyou;

	// Use this for initialization
	void Start () {

        //Ray that holds the complete crosshair area, handles what we are looking at
        screenCentre.x = Screen.width / 2f;
        screenCentre.y = Screen.height / 2f;
        screenCentre.z = 0;

	}
	
	// Update is called once per frame
	void Update () {

        ray = camera.ScreenPointToRay(screenCentre); 
        //If it detects something on the look area it continues
        if (Physics.Raycast(ray, out hit, maxDistance))
        {
            //Checks what it is
            collider1 = hit.collider;
            // collider1 is static and keeps the last hit after a miss. Only icanSeeyou is cleared.
            icanSeeyou = true;
            Debug.DrawLine(transform.position, hit.point, Color.red);
        }

        else
        {
            icanSeeyou = false;

        }
	
	}
}
