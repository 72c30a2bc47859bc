using UnityEngine;
using System.Collections;

//Code that handles what happens when the player collides with a key
public class KeyCollide : MonoBehaviour {

    public LocalGameController lg;
    AudioSource Aud;
    private bool hasPlayed;
    private CharacterAI ai;
    private PlayerHealthScript ph;

	void Start () {
        Aud = GetComponent<AudioSource>();
        ai = FindObjectOfType(typeof(CharacterAI)) as CharacterAI;
        lg = FindObjectOfType(typeof(LocalGameController)) as LocalGameController;
        ph = FindObjectOfType(typeof(PlayerHealthScript)) as PlayerHealthScript;
	}

    //If player collides, it adds one to the total of keys, brings the enemy closer and makes it faster, lowers the health decay rate by .1f
    //and makes sure the enemy teleports to another spot near the player
    void OnTriggerEnter(Collider other)
    {
        // Counted once: the key can be touched again until it is destroyed.
        if (other.tag == "Player" && !hasPlayed)
        {
            hasPlayed = true;
            // LocalGameController.Update caps this at 6.
            lg.KeyInventory = lg.KeyInventory + 1;
            ai.ReduceDistance();
            // Does nothing while the enemy is in view.
            ai.TeleportEnemy();
            ph.healthDecayRate -= 0.1f;
            StartCoroutine("FinishUP");
        }
    }

    IEnumerator FinishUP()
    {
        // Hidden at once and destroyed a second later, so the pickup sound can finish.
        gameObject.renderer.enabled = false;
        if (!Aud.isPlaying)
        {
            Aud.Play();
        }
        yield return new WaitForSeconds(1f);
        Destroy(gameObject);
    }
}
