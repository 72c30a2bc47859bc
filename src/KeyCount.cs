using UnityEngine;

//Code for the main menu counter
public class KeyCount : MonoBehaviour {

    //Those two ensure that there is no more than two digits involved in the count and it is always going to show the correct digit
    public int Selector;
    int Holder;

    //body has a script on an animator, this only alters the integer value to show the correct digit
    Animator anim;

    void Start()
    {
        anim = GetComponent<Animator>();
    }

    void Update()
    {

        //gets the total keys from the playerprefs
        int keys = PlayerPrefs.GetInt("Keys");


        // Selector 1 shows the units digit and 2 the tens. For 47 keys that gives 7 and 4, and
        // totals over 99 show only the last two digits.
        if (Selector == 1)
        {
            Holder = (keys / 1) % 10;
            anim.SetInteger("Value", Holder);
        }

        if (Selector == 2)
        {
            Holder = (keys / 10) % 10;
            anim.SetInteger("Value", Holder);
        }
        

    }
}
