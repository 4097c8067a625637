/*
 * Rolls the object about Z as 15 minus a tenth of the mouse x; mouse x 300 gives -15 degrees.
 */
using UnityEngine;

[System.Serializable]
public class menu_cannon_s:MonoBehaviour{
	public GameObject my_camera;
		
	public virtual void Start(){
		
	}
	
	public virtual void Update(){
		transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, 15 + -Input.mousePosition.x/10);
	}
}
