using UnityEngine;

public class StageClear : MonoBehaviour {

public GameObject fuse;	
public bool permissionToLeave;
public string actualStage;

	/// <summary>
	/// The order sets the progression: each stage loads the name after it, ending at Credits.
	/// </summary>
	public enum Stage{Quarto,Sala,Cozinha,Credits};

	
	void Start () {
	}
	
	 void Update () {
	
		// The exit unlocks once the fuse object is destroyed, which ColectFuse does on pickup.
		if(fuse == null){
				permissionToLeave = true;
			}
	
	}
	
	void OnCollisionEnter2D(Collision2D col){
			
		if(permissionToLeave && col.gameObject.GetComponent<AnimatorControllerScript>() != null){
			// The bound is 4 so i+1 stays at most 3, Credits; an actualStage of Credits itself
			// would ask for index 4, which has no name.
			for (int i = 0; i < 4; i++){//i menor que a array
				if(actualStage.Equals(System.Enum.GetName(typeof(Stage),i))){//equals compara strings se é igual	
					Application.LoadLevel(System.Enum.GetName(typeof(Stage),i+1));//getname passa uma string pelo seu indice
				}
			}
		}
	}
		
	
}
