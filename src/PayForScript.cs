using UnityEngine;

/// <summary>
/// Shop slot. A tap on BuyHolder buys item ids when more than 20 keys are banked.
/// </summary>
public class PayForScript : MonoBehaviour {

    public bool isbought;
    public int ids;
    public Texture Tex;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
        // A slot whose T{ids} is saved as 1 is bought.
        isbought = PlayerPrefs.GetInt("T" + ids) == 1;

        if (Input.touchCount == 1)
        {

            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                RaycastHit rh = new RaycastHit();
                if (Physics.Raycast(ray, out rh))
                {

                    //If the player touches the buy holder and the item isn't bought yet
                    //the sound plays and the item is bought
                    if (rh.collider.name == "BuyHolder" && !isbought )
                    {
                        // The sound plays on any valid tap, even without enough keys.
                        if (!GetComponent<AudioSource>().isPlaying)
                        {
                            GetComponent<AudioSource>().Play();
                        }
                        BuyTheTorch();
                    }
                    
                }
            }
        }
	
	}

    void BuyTheTorch()
    {
        //Checks the keys the player has, removes the keys the item costs and shows the bought texture
        if (PlayerPrefs.GetInt("Keys") > 20)
        {

            
                // Needs strictly more than 20 keys, so exactly 20 buys nothing. A buy costs 20,
                // taking 35 down to 15, and stores T1, T2 or T3 as 1. ids outside 1 to 3 spend
                // nothing.
                int keys = PlayerPrefs.GetInt("Keys");
                
                switch(ids)
                {
                    case 1:

                        PlayerPrefs.SetInt("T1", 1);
                        PlayerPrefs.SetInt("Keys", keys - 20);
                        renderer.material.mainTexture = Tex;

                    break;

                    case 2:

                        PlayerPrefs.SetInt("T2", 1);
                        PlayerPrefs.SetInt("Keys", keys - 20);
                        renderer.material.mainTexture = Tex;

                        break;

                    case 3:

                        PlayerPrefs.SetInt("T3", 1);
                        PlayerPrefs.SetInt("Keys", keys - 20);
                        renderer.material.mainTexture = Tex;
                    break;





                }





        }




    }
}
