/*
 * When the player's collider enters this trigger, it sets the static fuse flag and then destroys
 * this object.
 */
using UnityEngine;

public class ColectFuse : MonoBehaviour {

	public Transform player;
	void OnTriggerEnter2D (Collider2D col){
		if(col == player.collider2D){
			AnimatorControllerScript.collectedFuse = true;
			Destroy (gameObject);
		}
	}
}
