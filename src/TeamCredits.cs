/*
 * Scrolls the credit texts. Once displayTime runs out, scrollTime starts counting down, and after
 * that every text moves a little each frame. A left click reverses the direction and ends any
 * pause; a right click turns the pause on or off.
 */
using UnityEngine;
public class TeamCredits : MonoBehaviour {
	
	public GUIText[] textElements;//ta puxando a gameobject
	public bool mouseDown;
	public bool pause;
	
	public float displayTime = 3;
	public float scrollTime = 1;
	
	public float scrollSpeed = 0.0000002f;
	
	// Use this for initialization
	void Start () {
		
		mouseDown = false;
		pause = false;	
	}
	
	// Update is called once per frame
	void Update () {
		displayTime -= Time.deltaTime;
		
		if(displayTime < 0){
			scrollTime -= Time.deltaTime;
		}
		
		if(Input.GetMouseButtonUp(1)){
			pause = !pause;
		}
		if(Input.GetMouseButtonUp(0)){
			if(pause){
				pause = !pause;
			}
			mouseDown = !mouseDown;
		}
	
		if(!pause && scrollTime < 0){
			foreach(GUIText gText in textElements){
				if(!mouseDown){
					// The move is a fixed amount per frame, not per second, so the scroll speed
					// depends on the frame rate.
					gText.transform.Translate(Vector3.up * scrollSpeed);
				}else{
					gText.transform.Translate(Vector3.down * scrollSpeed);
				}
			}
		}	
	}
}
