using UnityEngine;

public class CollisionManager : MonoBehaviour {

public Transform tCol;

public Collider2D[] collisions;	
	
public Transform groundCheck;
	void Start () {
	
	// One slot per direct child of tCol; each child must have a Collider2D or the array holds
	// null.
	collisions = new Collider2D[tCol.childCount]; //a utilidade é criar um array do tamanho da quantidade de quadrados colisores
	
	for (int i = 0; i < collisions.Length; i++) { //aqui pegou cada collider (paltaform) e atribui uns os nodos da array
			collisions[i] = tCol.GetChild(i).collider2D;
		} //agora tem os elementos dentro da array que são utilizados pelo player, com tamanho e forma predefinidos dentro do plano 2d

	}
	
	// Update is called once per frame
	void Update () {
	//agora acessar a posição "C" dos objetos que estão dentro de tCol
	for (int i = 0; i < collisions.Length; i++) {
		Vector3 vCol = groundCheck.position;
		// A platform above the feet becomes passable only while groundedD is set; any platform at
		// or below the feet is always made solid again.
		if(vCol.y < collisions[i].transform.position.y){ 
			if(AnimatorControllerScript.groundedD){
				
				collisions[i].isTrigger = true;
				
			}
		} else {
				collisions[i].isTrigger = false;
			}
		}
	
	
	}
}
