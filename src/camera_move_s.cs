/*
 * Sways the camera around a fixed base rotation from mouse motion, clamping both offsets to ±10
 * degrees.
 */
using UnityEngine;

[System.Serializable]
public class camera_move_s:MonoBehaviour{
	
	private float add_x;
	private float add_y;
	
	public virtual void Start(){
		
	}
	
	public virtual void Update(){
		// Removes 1% of each offset per frame, easing back to the base angle when the mouse is
		// still.
		add_x -= (add_x - 0) / 100f;
		add_y -= (add_y - 0) / 100f;
		
		add_x += Input.GetAxis("Mouse Y");
		add_y += Input.GetAxis("Mouse X");
		
		if (add_x > 10) add_x = 10;
		if (add_x < -10) add_x = -10;
		if (add_y > 10) add_y = 10;
		if (add_y < -10) add_y = -10;
		
		transform.rotation = Quaternion.Euler(20.1f - add_x,118.8f + add_y,1.099998f);
	}
}
