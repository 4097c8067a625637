/*
 * Turns each tree to a random heading about the vertical axis when it starts.
 */
using UnityEngine;

public class tree_rot_s : MonoBehaviour {

	void  Start (){
		
		transform.Rotate(0, Random.value*360, 0);
		
	}
	
	 void  Update (){}
	
}
