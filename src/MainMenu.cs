using UnityEngine;
[RequireComponent (typeof(AudioSource))]
[ExecuteInEditMode]
public class MainMenu : MonoBehaviour
{
   
	
	//Bool
	public float timeToPlaySound = 0.01f;
	bool playGame=false, credits=false, story=false, quit=false, control =false;
	
	//Sizes
	float left=0, top=0;
	float width=0, height=0;
	public Texture backgroundTexture;
	
	
	
	//insert SKIN GUI, something that must be the child's parent
	public GUISkin skinMenu;
	
	public AudioClip btnMenu;
	
	public float currentTime;
	
	public Texture2D play;
	public Texture2D credit;
	public Texture2D storyy;
	public Texture2D controll;
	public Texture2D quitt;
	
	void OnGUI ()
	{
		
		GUI.skin = skinMenu;
		
		// width is still 0 on the first call, so the first frame's left is 100 units larger than
		// later frames.
		left = Screen.width/2 + 130 - width/2;
		top = Screen.height/2 -70;
		
		
		width = 100;
		height = 30;
		
		
		GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), backgroundTexture);
		
		// Drawn after the full-screen background, so the box shows over it.
		GUI.Box(new Rect(left, top, 300, 50), string.Empty);//fundo do menu
		
		
		
		playGame = GUI.Button( new Rect(left,top,width+50,height+30), play);//Button recebe drawing, ai gema tem uma variavel bool para armazenar se acao ocorreu
		credits = GUI.Button( new Rect(left,top+80, width+50,height+30), credit);
		story = GUI.Button( new Rect(left,top+160, width+50,height+30), storyy);
		control = GUI.Button( new Rect(left,top+240,width+50,height+30), controll);
		quit = GUI.Button( new Rect(left,top+320,width+50,height+30), quitt);
	

		if (playGame){
			audio.PlayOneShot(btnMenu);
			// LoadLevel switches scenes, which may cut off the one-shot click sound.
			Application.LoadLevel("Quarto");
		}
	
		if(credits){
			
			Application.LoadLevel("Credits");
			audio.PlayOneShot(btnMenu);
		}
		
		if(story){
			Application.LoadLevel("Story");
			audio.PlayOneShot(btnMenu);
		}
		
		if(control){
			audio.PlayOneShot(btnMenu);
			Application.LoadLevel("Control");
		}
		
		if(quit){
			
			// Quit is ignored in the editor and on some platforms, so the sound call after it
			// still runs there.
			Application.Quit();
			audio.PlayOneShot(btnMenu);
		}
		
	}
	
	 
	
	
}
