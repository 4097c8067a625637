/*
 * Flies a bullet straight ahead and probes a short ray each physics step. When the ray hits a unit
 * or building, the bullet removes itself, leaves a flare and applies power as damage. The firer
 * must call set_power and set_host after spawning it, because damage and spider retaliation read
 * those fields.
 */
using UnityEngine;
[System.Serializable]
public class enemy_bullet1_s : MonoBehaviour {
	private float speed = 3;
	public GameObject bullet1_flare;
	private int step = 0;
	private RaycastHit ray_coll;
	private worker_s worker_s;
	private spider_s spider_s;
	private float power;
	private GameObject host;
	public virtual void Start () {
		GameObject temp=Instantiate(bullet1_flare, transform.position, transform.rotation) as GameObject;
		temp.transform.localScale = transform.localScale*6;
	}
	public virtual void FixedUpdate () {
		transform.Translate(Vector3.forward*speed);
		// The 5-unit probe reaches past the next 3-unit move, so the probes of consecutive steps
		// overlap.
		ray_coll = my_ray(transform.position,transform.forward,5);
		if(ray_coll.collider!=null){
			if(ray_coll.collider.gameObject.tag=="unit"||ray_coll.collider.gameObject.tag=="building"||ray_coll.collider.gameObject.tag=="smeltery"){
				// Destroy takes effect after this step, so the lines below still run and can read
				// this object.
				Destroy(this.gameObject);
				GameObject temp=Instantiate(bullet1_flare, ray_coll.point, transform.rotation) as GameObject;
				temp.transform.localScale = transform.localScale*6;
				if(ray_coll.collider.gameObject.name=="worker"){
					worker_s = ray_coll.collider.gameObject.GetComponent("worker_s") as worker_s;
					worker_s.hp = worker_s.hp-power;
					worker_s.speed = 5;
				}
				if(ray_coll.collider.gameObject.name=="spider"){
					spider_s = ray_coll.collider.gameObject.GetComponent("spider_s") as spider_s;
					spider_s.hp = spider_s.hp-power;
					spider_s.speed = 5;
					// A hit spider turns on the shooter only when it has no enemy already.
					if(spider_s.enemy==null){spider_s.enemy = host;}
				}
				if((ray_coll.collider.gameObject.tag=="building")||(ray_coll.collider.gameObject.tag=="smeltery")){ray_coll.collider.gameObject.SendMessage("damage",power);}
			}
			if(ray_coll.collider.gameObject.name=="Terrain"){
				Destroy(this.gameObject);
			}
		}
		step++;
		// Lifetime is 100 steps, so a bullet that hits nothing travels at most 300 units.
		if(step==100){
			Destroy(this.gameObject);
		}
	}
	public virtual RaycastHit my_ray (Vector3 start_pos, Vector3 dir, float dist) {
		RaycastHit hit = new RaycastHit();
		Physics.Raycast(start_pos, (start_pos+dir-start_pos).normalized, out hit, dist);
		return hit;
	}
	public virtual void set_power (float value) {
		power = value;
	}
	public virtual void set_host (GameObject obj) {
		host = obj;
	}
	public virtual void Main () {}
}
