/*
 * Moves the camera each physics step: it takes back and reapplies a random shake, then pans when
 * the cursor touches a screen edge and zooms with the scroll wheel, as long as the left mouse
 * button is not held. Other code starts a shake through set_quake. The pause and play methods
 * toggle enabled, which stops or resumes all of this movement.
 */
using UnityEngine;
[System.Serializable]
public class camera_s : MonoBehaviour {
	public float speed = 5;
	public float quake = 0;
	private Vector3 quake_shift;
	public virtual void Start () {
	}
	public virtual void FixedUpdate () {
		Vector3 pos;
		// Each physics step offsets x and z by a random amount in [-quake, +quake]; quake drops by
		// 0.1 per step, so set_quake(10) shakes for about 100 steps. Each step first takes back the
		// last step's offset, so the camera ends where it was.
		transform.position=transform.position-quake_shift;
		quake_shift=Vector3.zero;
		if(quake>0){
			Vector3 before=transform.position;
			pos=transform.position;
			pos.x=pos.x-quake;
			transform.position=pos;
			pos=transform.position;
			pos.x=pos.x+Random.value*(quake*2);
			transform.position=pos;
			pos=transform.position;
			pos.z=pos.z-quake;
			transform.position=pos;
			pos=transform.position;
			pos.z=pos.z+Random.value*(quake*2);
			transform.position=pos;
			quake_shift=transform.position-before;
			quake-=0.1f;
		}
		// Pan step grows with height: at y=100 the camera moves 2 units per step, at the 50 floor
		// 1 unit and at the 160 ceiling 3.2 units.
		speed=transform.position.y*0.02f;
		if(!Input.GetMouseButton(0)){
			// Edge bands are 1% of the screen, so on a 1000-pixel-wide screen the cursor must be
			// below x=10 or above x=990.
			if(Input.mousePosition.x<Screen.width*0.01f){
				pos=transform.position;
				pos.x=pos.x-speed;
				transform.position=pos;
			}
			if(Input.mousePosition.x>Screen.width*0.99f){
				pos=transform.position;
				pos.x=pos.x+speed;
				transform.position=pos;
			}
			if(Input.mousePosition.y>Screen.height*0.99f){
				pos=transform.position;
				pos.z=pos.z+speed;
				transform.position=pos;
			}
			if(Input.mousePosition.y<Screen.height*0.01f){
				pos=transform.position;
				pos.z=pos.z-speed;
				transform.position=pos;
			}
			// Scrolling down raises the camera by 8 and scrolling up lowers it; the clamp below
			// then keeps y within 50 to 160.
			if(Input.GetAxis("Mouse ScrollWheel")<0){
				pos=transform.position;
				pos.y=pos.y+8;
				transform.position=pos;
			}
			if(Input.GetAxis("Mouse ScrollWheel")>0){
				pos=transform.position;
				pos.y=pos.y-8;
				transform.position=pos;
			}
			if(transform.position.y>160){
				pos=transform.position;
				pos.y=160;
				transform.position=pos;
			}
			if(transform.position.y<50){
				pos=transform.position;
				pos.y=50;
				transform.position=pos;
			}
		}
	}
	public virtual void set_quake (float power) {
		quake = power;
	}
	public virtual void pause () {
		enabled = false;
	}
	public virtual void play () {
		enabled = true;
	}
	public virtual void Main () {}
}
