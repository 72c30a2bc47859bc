using UnityEngine;

//Script that handles the animations between scenes, only used in the intro
public class DoneSceneFadeInOut : MonoBehaviour {
    
 
	
	 public string Scene;
     public bool sceneStarting = true;       
	 public float fadeSpeed = 1.5f;  
     public bool endScene;

	
	void Awake()  
    {  
        // Stretches the fade texture over the whole screen.
        guiTexture.pixelInset = new Rect(0f, 0f, Screen.width, Screen.height);
    }  
      
    void Update () {

        if (sceneStarting)
        {
            StartScene();
        }


        if (endScene)
        {
            EndScene();
        }
	}

    /// <summary>
    /// At fadeSpeed 1.5 and 60 fps, each frame closes 2.5% of the gap, so the colour only
    /// approaches clear. StartScene snaps it once alpha falls to 0.05.
    /// </summary>
    void FadeToClear()
    {
        // Lerp the color of the texture between itself and transparent.
        guiTexture.color =  Color.Lerp(guiTexture.color, Color.clear, fadeSpeed * Time.deltaTime);
    }
     
	
    void FadeToBlack()
    {
        // Lerp the color of the texture between itself and black.
        guiTexture.color = Color.Lerp(guiTexture.color, Color.black, fadeSpeed * Time.deltaTime);

        if (guiTexture.color.a >= .98f)
        {
            print("Fading...");

            // The level loads once the texture is almost black.
            Application.LoadLevel(Scene);
        }

    }
	 
	void StartScene()
    {
         // Fade the texture to clear.
        FadeToClear();
		
        
    
    // If the texture is almost clear...
        if(guiTexture.color.a <= 0.05f)
        {
            // ... set the colour to clear and disable the GUITexture.
            guiTexture.color = Color.clear;
            guiTexture.enabled = false;
            
            // The scene is no longer starting.
            sceneStarting = false;
        }
    }
        
	/// <summary>
	/// Public so IntroTrigger can start the fade out.
	/// </summary>
	public void EndScene()
    {
        // Make sure the texture is enabled.
        guiTexture.enabled = true;

        // The fade in stops, and Update goes on fading out until the level loads.
        sceneStarting = false;
        endScene = true;
        
        // Start fading towards black.
        FadeToBlack();
    }
}
