/*
 * Plays jump, attack and enemy-death sounds by watching the same keys and mouse buttons as the
 * player script, along with the enemy's collEnemy field.
 */
using UnityEngine;

public class PlaySounds : MonoBehaviour {
	
	public AudioClip footStep,jumping,attacking,enemyDie;
	
	private Animator getAnim;
	
	public AnimatorControllerScript animatorController; //objeto do tipo player
	public EnemyAnimatorController enemyController;
	
	void Start(){
		getAnim =  animatorController.anim;
	}
	
	void Update(){
		if (animatorController.grounded) {
			if(Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(1)) {//se apertar espaco, ai enquanto ta apertando
				audio.PlayOneShot(jumping);
			}
		}
		if (Input.GetKeyDown(KeyCode.J) || Input.GetMouseButton(0)) {
			if((bool)animatorController.anim == !getAnim.GetBool("Attack")){
				audio.PlayOneShot(attacking);
			}
		}
		// The enemy sets collEnemy when it is destroyed during a player attack; setting it back to
		// null here keeps the death sound from playing again on every frame.
		if(enemyController.collEnemy == enemyController.player.collider2D && enemyController.playerAnim.GetBool("Attack") == true){
			audio.PlayOneShot(enemyDie);
			enemyController.collEnemy = null;			
		}
	}
}
