using UnityEngine;

public class EnemyAnimatorController : MonoBehaviour {


	
	public float speed,gravity;
	
	public Transform boundLeft;
	public Transform boundRight;
	
	public Transform player;
	public Animator playerAnim;
	
	public Collider2D collEnemy;
	
	private bool facingLeft = true;
	
	private Animator anim;
	
	public float sightRadius;
	
	public AudioClip clip;
	
	void Start(){
		Physics2D.gravity = AnimatorControllerScript.startGravity - new Vector2(0,gravity);
		anim = GetComponent<Animator> ();
		playerAnim = player.GetComponent<Animator>();
	}
	
	
	void FixedUpdate () {	
		
		float move = CheckPlayerPosition();
		
		anim.SetFloat ("speed", Mathf.Abs(move)); //se o move for negativa, o speed continua sendo positiva
		
		rigidbody2D.velocity =new Vector2(move * speed, rigidbody2D.velocity.y);
		
		//flip da imagem
		if (move > 0 && !facingLeft) {//`se o move for maior que 0 e n estiver facingLeft, vai pra direira
			Flip(move);
		} else if (move < 0 && facingLeft) {//`se o move for menor que 0 e estiver facingLeft, vai pra esquerda
			Flip(move);
		}
	}
	
	/// <summary>
	/// Runs after physics moves the enemy, so the clamp to the bounds wins this frame.
	/// </summary>
	void LateUpdate(){
		
		
		Vector3 pos = transform.position; //limitar posicao
		
		if(pos.x <= boundLeft.position.x){
			// Pushes back by half the scale width, e.g. scale.x 2 leaves the enemy 1 unit inside
			// the left bound, whichever way it faces.
			pos.x = boundLeft.position.x + (Mathf.Abs(transform.localScale.x)/2);
			anim.SetFloat ("speed", 0);
		}
		if(pos.x >= boundRight.position.x){
			pos.x = boundRight.position.x - (Mathf.Abs(transform.localScale.x)/2);
			anim.SetFloat ("speed",0);
		}
		
		transform.position = pos;
	}
	
	float CheckPlayerPosition(){
		float move = 0;
		
		// Vector3.Distance is never negative, so the sign check below never changes it.
		float distance = Vector3.Distance(transform.position,player.position);
		
		if(distance <0){
			distance *= -1;
		}
		
		if(distance <= sightRadius){
			// Restarted only once it has ended, so it plays through while the player stays in range.
			if(!audio.isPlaying){
				audio.Play(1);
			}
			// Compares the player's local x with the enemy's world x, which match only when the
			// player has no offset parent.
			if(player.localPosition.x > transform.position.x){//`segue pela direita
			move = 1; 
			
			}else{
				move = -1;
			}
		}
		
		return move;
		
	}
	
	
	
	void Flip(float move){
		facingLeft = !facingLeft; //dif de false pra true--->vira esquerda

		Vector3 scale = transform.localScale;//plano de x y z (2d)

		scale.x *= -1; //~mudando a imagem pela costa, virando pra direita/esquerda

		transform.localScale = scale;//atualizando a propriedade localScale

		
	}
	
	void OnTriggerEnter2D(Collider2D coll){
		if(coll == player.collider2D)
		{
			// An enemy touched while the player's Attack flag is on is destroyed, and only then
			// marked for the death sound; otherwise it plays its own attack.
			if(playerAnim.GetBool("Attack") == true){
				collEnemy = coll;
				Destroy(gameObject);
			}else{
				anim.SetBool ("Attack",true);
				
			}
			print("hit");
		}
	}
}
