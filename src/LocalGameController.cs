using UnityEngine;

public class LocalGameController : MonoBehaviour {

    //Is the game controller only used on the second, third and fourth levels, it holds a counter that has the information on how many keys the player has for that level
    public int KeyInventory;
    public GUIText txt;

	// Use this for initialization
	void Start () {

        // Starts each level at zero. Negative values are left as they are.
        if (KeyInventory > 0)
        {
            KeyInventory = 0;
        }
    }
	
	// Update is called once per frame
    //Holds the Gui Text
	void Update () {

        // Clamped before display, so the text never goes above "6/6".
        if (KeyInventory > 6)
        {
            KeyInventory = 6;
        }
        txt.text = (KeyInventory + "/6");
	
	}
}
