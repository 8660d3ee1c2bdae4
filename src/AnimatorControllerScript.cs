using UnityEngine;

public class AnimatorControllerScript : MonoBehaviour {
	

	public float maxSpeed,gravity;
	
	public Animator anim;
	
	public bool grounded;
	
	public static bool groundedD;
	public Transform groundCheck;
	public LayerMask  whatIsGround,whatIsGroundD;
	public float jumpForce;
	
	private bool facingLeft = true;
	
	private float groundRadius = 0.2f;
	
	public static bool collectedFuse;
	public GameObject fuse;	
	public float move;
	// The global gravity before any Start changed it; each Start sets its own gravity from it, so
	// several scripts or a reload do not stack.
	public static Vector2 startGravity = Physics2D.gravity;
	void Start(){
		Physics2D.gravity = startGravity - new Vector2(0,gravity);
		anim = GetComponent<Animator> ();
	}
	
	
	void FixedUpdate () {
		
		
		// grounded gates jumping; groundedD only marks standing on the drop-through platform
		// layer, which CollisionManager reads.
		grounded = Physics2D.OverlapCircle (groundCheck.position, groundRadius, whatIsGround); //layers que objetos grounds estao, onda vai jump		
		
		groundedD  = Physics2D.OverlapCircle (groundCheck.position, groundRadius, whatIsGroundD); //layers que objetos grounds estao, onda vai jump		
		
		anim.SetBool ("Jump", !grounded); //animação de pulo
		
		move = Input.GetAxis ("Horizontal");//vai pegar o valor inteiro independente de letra apertada, 1, 0 -1
		
		
		anim.SetFloat ("speed", Mathf.Abs(move)); //se o move for negativa, o speed continua sendo positiva
		
		// Only x is overwritten, so the vertical velocity from jumps and gravity carries over
		// between physics steps.
		rigidbody2D.velocity =new Vector2(move * maxSpeed, rigidbody2D.velocity.y);//tecla a multiplicada pela velocidade
		
		//flip da imagem
		if (move > 0 && !facingLeft) {//`se o move for maior que 0 e n estiver facingLeft, vai pra direira
			Flip(move);
		} else if (move < 0 && facingLeft) {//`se o move for menor que 0 e estiver facingLeft, vai pra esquerda
			Flip(move);
		}
	}
	void Update () {

		if (groundedD && Input.GetKeyDown(KeyCode.DownArrow)){
			ClimbDownPlatform();
		}
		
		if (grounded) {
			// The jump force is applied only while grounded, so a mid-air press does nothing.
			if(Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(1)) {//se apertar espaco, ai enquanto ta apertando
				anim.SetBool("Jump", true);
				rigidbody2D.AddForce(new Vector2(0, jumpForce * 100));
			}
		}
		// GetMouseButton fires every frame the left button is held, while the J key fires once on
		// press; the Attack check keeps it from being set again.
		if (Input.GetKeyDown(KeyCode.J) || Input.GetMouseButton(0)) {
			if(anim.GetBool("Attack") == false){
				anim.SetBool("Attack", true);
			}
		}
		if (Input.GetKeyUp(KeyCode.J) || Input.GetMouseButtonUp(0)) {
				anim.SetBool("Attack", false);
		}
	

	}


	/// <summary>
	/// Flip is called only when the move sign disagrees with facingLeft, so each direction change
	/// flips the scale exactly once.
	/// </summary>
	void Flip(float move){
		facingLeft = !facingLeft; //dif de false pra true--->vira esquerda

		Vector3 scale = transform.localScale;//plano de x y z (2d)

		scale.x *= -1; //~mudando a imagem pela costa, virando pra direita/esquerda

		Vector3 localP = transform.localPosition;
		// localP is a copy and is never written back, so this offset has no effect on the
		// transform.
		localP.x += Mathf.Abs(move) * groundCheck.localPosition.x; //o sinal de "-" eh feito pelo Abs


		transform.localScale = scale;//atualizando a propriedade localScale

		
	}
	
	void ClimbDownPlatform(){
		collider2D.isTrigger =true;
	}
	
	/// <summary>
	/// Any collision ending restores the solid collider after a trigger drop-through.
	/// </summary>
	void OnCollisionExit2D(Collision2D col){
		if(collider2D.isTrigger){
			collider2D.isTrigger =false;
		}
	}
	
	
}
