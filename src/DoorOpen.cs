/*
 * Opens the door by setting the animator's Open flag when a Player-tagged collider enters while
 * the level's key count equals 6.
 */
using UnityEngine;

public class DoorOpen : MonoBehaviour {

    LocalGameController lc;
    Animator anim;

	void Start () {

        lc = FindObjectOfType(typeof(LocalGameController)) as LocalGameController;
        anim = GetComponent<Animator>();
	
	}

    void OnTriggerEnter(Collider other)
    {

        if (other.tag == "Player" && lc.KeyInventory == 6)
        {
            anim.SetBool("Open", true);
        }

    }
}
