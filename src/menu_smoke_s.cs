/*
 * Smoke gets a random size and speed, drifts along +x and +z each physics step, and is destroyed
 * past x = 300.
 */
using UnityEngine;

[System.Serializable]
public class menu_smoke_s:MonoBehaviour{
	
	private float scale;
	private float speed;
	
	public virtual void Start(){
		scale = Random.value * 10;
		transform.localScale += new Vector3(scale,scale,scale);
		
		// speed is 0.9 to 1.3, so z moves 0.225 to 0.325 per step and x half that.
		speed = 0.9f + Random.value * 0.4f;
	}
	
	public virtual void FixedUpdate(){
		Vector3 pos = transform.position;
		pos.z = transform.position.z + 0.25f * speed;
		transform.position = pos;
		
		pos = transform.position;
		pos.x = transform.position.x + 0.125f * speed;
		transform.position = pos;
		
		if (transform.position.x > 300) Destroy(gameObject);
	}
}
