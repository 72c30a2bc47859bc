using UnityEngine;

/// <summary>
/// Make sure to make the player lose health when 
/// he is super close to the NPC!
/// </summary>
public class PlayerHealthScript : MonoBehaviour {

	/// <summary>
	/// With the defaults, decayModifier is 50/5 = 10 per second. Full health drains in 5 seconds of
	/// sight and recovers in 10.
	/// </summary>
	public float health = 50;
	public float healthDecayRate = 5f;

    private float startingHealth;
    private float decayModifier;
    private float healthDecayRateModifier = 5f;

    public Renderer staticRenderer;
    public LocalGameController lg;

	// Use this for initialization
	void Start () {

        lg = FindObjectOfType(typeof(LocalGameController)) as LocalGameController;

        startingHealth = health;
        // Fixed here. Later changes to healthDecayRate only take effect through
        // DecreaseHealthDecayRate.
        decayModifier = startingHealth / healthDecayRate;

        // (5-0.6)/7 is about 0.63 per call, so seven calls bring the rate to 0.6.
        healthDecayRateModifier = (healthDecayRate - 0.6f) / 7;

		if (!staticRenderer){
			Debug.LogWarning("No Static Renderer Object in the Inspector");

			// also use static despite which static to use
			GameObject staticGo = GameObject.FindGameObjectWithTag("StaticObject");
			if (staticGo != null)
			{
				staticRenderer = staticGo.renderer;
			}else
			{
				Debug.LogWarning("No StaticObject found ....");			
			}
		}
		
		// set the static color to invisible by default
		// values dynamically change this to make the game more fun
		Color color = new Color(staticRenderer.material.color.r,
		                  staticRenderer.material.color.g,
		                  staticRenderer.material.color.b,
		                  0);
		// Static starts invisible. Its alpha then tracks the fraction of health lost.
		staticRenderer.material.color = color;
	
	}

    /// <summary>
    /// Decrease the health remaining for the player and change 
    /// color to represent amount of health remaining
    /// 
    /// more static comes by as health decreased, health 0 
    /// gives death to the player
    /// </summary>
	public void DecreaseHealth(){
		
		// more decay more static
		health -= decayModifier * Time.deltaTime;
		
		
		// calculate color to set static color to
		float colorValue = 1.0f - (health / startingHealth);
		// At health 30 of 50 the alpha is 0.4.
		Color color = new Color(staticRenderer.material.color.r,
		                        staticRenderer.material.color.g,
		                        staticRenderer.material.color.b,
		                        colorValue);
		staticRenderer.material.color = color;

		if (health <= 0)
		{
			// optionally reset health
			health = 0;

            Debug.Log("Player is OUT OF HEALTH");
          
            int keys = PlayerPrefs.GetInt("Keys");
            // Keys collected so far are banked on death, as Endgame does on escape.
            PlayerPrefs.SetInt("Keys", keys + lg.KeyInventory);

            Application.LoadLevel("MainMenu");
        
		}
	
		OffsetMainTexture();

	}

    /// <summary>
    /// Increase the health of the player when he is not near the enemy
    /// 
    /// </summary>
	public void IncreaseHealth(){
		
		// decrease static is slower than decrease health
		health += (decayModifier / 2) * Time.deltaTime;
		
		
		// calculate color to set static color to
		float colorValue = 1.0f - (health / startingHealth);

		Color color = new Color(staticRenderer.material.color.r,
		                        staticRenderer.material.color.g,
		                        staticRenderer.material.color.b,
		                        colorValue);
		staticRenderer.material.color = color;

		// The alpha was set before this clamp, so it can dip just below 0 for one frame.
		if (health >= startingHealth){
            health = startingHealth;
		}

		OffsetMainTexture();

	}

   /// <summary>
   /// This will make the player have less available reaction time to
   /// run away before the 100% static kills.
   /// as the curve goes asymptote the player will have very
   /// little or no time to check stuff and make sure to press a key
   /// in time!
   /// </summary>
	private void DecreaseHealthDecayRate(){
		healthDecayRate -= healthDecayRateModifier;
		// A smaller rate drains faster: at 0.6 it is 50/0.6, about 83 per second, emptying health
		// in 0.6 seconds.
		decayModifier = startingHealth / healthDecayRate;		
	}


    /// <summary>
    /// Static offset to better match the consistent look of
    /// old boxy style televisions.
    /// </summary>
	private void OffsetMainTexture(){

		// make sure to use new random numbers
		float randomX = Random.value;
		float randomY = Random.value;

		// A new random offset on every call makes the static jump.
		staticRenderer.material.mainTextureOffset = new Vector2(randomX, randomY);
	}
		
}
