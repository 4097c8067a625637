/*
 * Flies an enemy shot forward each physics step and raycasts just ahead of it. When the ray hits
 * an object tagged unit, building or smeltery, the shot destroys itself, spawns a flare at the hit
 * point and applies power as damage. Workers and spiders lose hp directly, buildings and
 * smelteries get a damage message, and a hit spider with no enemy takes host. power stays 0 and
 * host stays null until set_power and set_host are called.
 */
using System;
using UnityEngine;

[Serializable]
public class enemy_bullet2_s : MonoBehaviour {
	private float speed;
	public GameObject bullet1_flare;
	private int step;
	private RaycastHit ray_coll;
	private spider_s spider_s;
	private worker_s worker_s;
	private float power;
	private GameObject host;
	public enemy_bullet2_s() {
		speed = 3;
	}

public virtual void Start() {
		((GameObject)UnityEngine.Object.Instantiate(bullet1_flare, transform.position, transform.rotation)).transform.localScale = (transform.localScale * 6);
	}

public virtual void FixedUpdate() {
		transform.Translate(new Vector3(0, 0, 1)*speed);
		// The 5-unit ray reaches past the next 3-unit move, so consecutive rays overlap by 2
		// units.
		ray_coll = my_ray(transform.position, transform.forward, 5);
		if (ray_coll.collider != null) {
			if (ray_coll.collider.gameObject.tag == "unit" || ray_coll.collider.gameObject.tag == "building" || ray_coll.collider.gameObject.tag == "smeltery") {
				// Destroy is deferred to the end of the frame, so the flare and damage code below
				// still runs on this object.
				UnityEngine.Object.Destroy(this.gameObject);
				((GameObject)UnityEngine.Object.Instantiate(bullet1_flare, ray_coll.point, transform.rotation)).transform.localScale = (transform.localScale * 6);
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
			if (ray_coll.collider.gameObject.name == "Terrain") UnityEngine.Object.Destroy(this.gameObject);
		}
		step++;
		// The shot lasts at most 100 steps, about 300 units of travel if nothing is hit.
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

public virtual void Main() {
	}
}
