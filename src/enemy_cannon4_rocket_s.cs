/*
 * Flies an enemy rocket forward 2.5 units per physics step and raycasts 5 units ahead. On an
 * object tagged unit, building or smeltery it destroys itself, plays an explosion sound when the
 * camera is close, spawns a 6x-scaled explosion and deals power to workers, spiders or buildings.
 * power, host and my_camera come from set_power, set_host and set_camera. my_camera is read
 * without a null check on impact, so set_camera must be called before any hit.
 */
using System;
using UnityEngine;

[Serializable]
public class enemy_cannon4_rocket_s : MonoBehaviour {
	private float speed;
	public GameObject bullet1_flare;
	private int step;
	private RaycastHit ray_coll;
	public GameObject exp;
	private worker_s worker_s;
	private float power;
	private GameObject host;
	private spider_s spider_s;
	public GameObject sound_exp;
	private float cam_f_x;
	private float cam_f_z;
	private GameObject my_camera;
	public enemy_cannon4_rocket_s() {
		speed = 2.5f;
	}

public virtual void Start() {
		((GameObject)UnityEngine.Object.Instantiate(bullet1_flare, transform.position, transform.rotation)).transform.localScale = (transform.localScale * 3);
	}

public virtual void FixedUpdate() {
		transform.Translate(new Vector3(0, 0, 1)*speed);
		// With a 2.5-unit step and a 5-unit ray, each ray covers the next two moves.
		ray_coll = my_ray(transform.position, transform.forward, 5);
		if (ray_coll.collider != null) {
			if (ray_coll.collider.gameObject.tag == "unit" || ray_coll.collider.gameObject.tag == "building" || ray_coll.collider.gameObject.tag == "smeltery") {
				UnityEngine.Object.Destroy(this.gameObject);
				cam_f_x = Mathf.Abs((my_camera.transform.position.x - transform.position.x));
				cam_f_z = (my_camera.transform.position.z - transform.position.z);
				// The x distance is absolute but z is signed, so the audible window is lopsided:
				// camera z minus rocket z must fall between -260 and 40.
				if (cam_f_x < 200 && cam_f_z > -260 && cam_f_z < 40) UnityEngine.Object.Instantiate(sound_exp, transform.position, Quaternion.Euler(0, 0, 0));
				((GameObject)UnityEngine.Object.Instantiate(exp, ray_coll.point, transform.rotation)).transform.localScale = (transform.localScale * 6);
				if (ray_coll.collider.gameObject.name == "worker") {
					worker_s = (ray_coll.collider.gameObject.GetComponent("worker_s") as worker_s);
					worker_s.hp = (worker_s.hp - power);
					worker_s.speed = 5;
				}
				if (ray_coll.collider.gameObject.name == "spider") {
					spider_s = (ray_coll.collider.gameObject.GetComponent("spider_s") as spider_s);
					spider_s.hp = (spider_s.hp - power);
					spider_s.speed = 5;
					if (spider_s.enemy == null) spider_s.enemy = host;
				}
				if (ray_coll.collider.gameObject.tag == "building" || ray_coll.collider.gameObject.tag == "smeltery") ray_coll.collider.gameObject.SendMessage("damage", power);
			}
			// Besides the tagged targets, an object named Terrain also ends the rocket; anything
			// else the ray meets is passed over.
			if (ray_coll.collider.gameObject.name == "Terrain") UnityEngine.Object.Destroy(this.gameObject);
		}
		step++;
		// The rocket lasts at most 100 steps, about 250 units of travel.
		if ((step == 100)) UnityEngine.Object.Destroy(this.gameObject);
	}

public virtual RaycastHit my_ray(Vector3 start_pos, Vector3 dir, float dist) {
		RaycastHit hit = default(RaycastHit);
		UnityEngine.Physics.Raycast(start_pos, (start_pos + dir - start_pos).normalized, out hit, dist);
		return hit;
	}

public virtual void set_power(float value) {
		power = value;
	}

public virtual void set_host(GameObject obj) {
		host = obj;
	}

public virtual void set_camera(GameObject cam_obj) {
		my_camera = cam_obj;
	}

public virtual void Main() {
	}
}
