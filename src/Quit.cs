/*
 * Escape toggles a pause. Pausing sets test, so OnGUI draws the menu and quit buttons, and sets
 * Time.timeScale to 0. Pressing Escape again hides the buttons and sets the scale back to 1.
 */
using UnityEngine;
[ExecuteInEditMode]
public class Quit : MonoBehaviour {
	private bool paused;
	
	
	public GUISkin SKINHud;
	
	public AudioClip btnHud ;
	
	public bool test;
	
	public Texture2D menuu;
	public Texture2D quitt;

	/// <summary>
	/// These positions are worked out once from the screen size when the component is created, so
	/// the buttons do not move if the screen is later resized.
	/// </summary>
	private float left = Screen.width/2 - 50;
	private float top = Screen.height/2 - 50;
	
	// Use this for initialization
	void Start () {
		paused = false;
	}
	
	void OnGUI(){
		if(test){
			GUI.skin = SKINHud;

			bool menu = GUI.Button (new Rect(left, top-30, 100, 50), menuu);
			bool quit = GUI.Button (new Rect(left, top+30, 100, 50), quitt);
			
			
			if(menu){
				audio.PlayOneShot(btnHud);
				// Time.timeScale carries over when a new scene loads, so it is set back to 1 here
				// to keep the menu from staying frozen.
				Time.timeScale = 1;
				Application.LoadLevel("MainMenu");
			}
			if(quit){
				audio.PlayOneShot(btnHud);
				Application.Quit();
			}
		} else {
			return;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetKeyDown(KeyCode.Escape) && !paused){
			audio.PlayOneShot(btnHud);
			test = true;
			paused = true;
			Time.timeScale = 0;
		}else if(Input.GetKeyDown(KeyCode.Escape) && paused){
			audio.PlayOneShot(btnHud);
			test = false;
			Time.timeScale = 1;
			paused = false;
		}
		
	}
}
