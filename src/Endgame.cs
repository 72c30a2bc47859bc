using UnityEngine;

public class Endgame : MonoBehaviour {

    LocalGameController lg;

	// Use this for initialization
	void Start () {
	
        lg = FindObjectOfType(typeof(LocalGameController)) as LocalGameController;
	
	}

    //When the player collides with the door, the keys he picked up in this run are added to his total
    //he then gets sent back to the main menu
    void OnTriggerEnter(Collider other)
    {

        if (other.tag == "Player"){
            print (other.tag);
            // Adds this run's keys to the banked total. GetInt returns 0 when nothing has been
            // saved yet.
            int keys = PlayerPrefs.GetInt("Keys");
            PlayerPrefs.SetInt("Keys", keys + lg.KeyInventory);

            Application.LoadLevel("MainMenu");

        }

    }
}
