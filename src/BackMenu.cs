/*
 * Each GUI pass draws the background across the whole screen and then a back button over it;
 * clicking the button plays a click sound and loads the "MainMenu" scene.
 */
using UnityEngine;
[RequireComponent (typeof(AudioSource))]
[ExecuteInEditMode]
public class BackMenu : MonoBehaviour {
	
	public GUISkin SKINCredits;
	public AudioClip btnBack;
	public Texture2D imgBack;
	public Texture background;

	void OnGUI () {
		
		GUI.skin = SKINCredits;
		
		GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height ), background);
		
		bool back = GUI.Button( new Rect(10,10,100,40), imgBack);
		
		if(back){
			audio.PlayOneShot(btnBack);
			Application.LoadLevel("MainMenu");
		}
		
		
	}
}
