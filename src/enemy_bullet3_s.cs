/*
 * Uses the same hit, damage and lifetime logic as the other enemy shots, and also scrolls the
 * texture of the child plane. Each physics step it shifts the plane's texture offset, moves
 * forward and raycasts 5 units ahead. On an object tagged unit, building or smeltery it destroys
 * itself, spawns a flare and applies power. Three flares are spawned at launch.
 */
using System;
using UnityEngine;

[Serializable]
public class enemy_bullet3_s : MonoBehaviour {
	private float speed;
	public GameObject bullet3_flare;
	private int step;
	private RaycastHit ray_coll;
	public GameObject plane;
	private int i;
	private worker_s worker_s;
	private float power;
	private GameObject host;
	private spider_s spider_s;
	public enemy_bullet3_s() {
		speed = 3;
	}

public virtual void Start() {
		i = 0;
		for (; i < 3; i++) ((GameObject)UnityEngine.Object.Instantiate(bullet3_flare, transform.position, transform.rotation)).transform.localScale = (transform.localScale * 1);
	}

public virtual void FixedUpdate() {
		// mainTextureOffset returns a Vector2 copy, so it has to be read, edited and assigned
		// back.
		Vector2 tmp = plane.renderer.material.mainTextureOffset;
		tmp.x = plane.renderer.material.mainTextureOffset.x + 0.1666f;
		plane.renderer.material.mainTextureOffset = tmp;
		// Wraps the offset once it passes 1: starting from 0, six steps reach 0.9996, and the
		// seventh gives 1.1662, which is reset to 0.166.
		if (!(plane.renderer.material.mainTextureOffset.x <= 1)) {
			Vector2 tmp2 = plane.renderer.material.mainTextureOffset;
			tmp2.x = 0.166f;
			plane.renderer.material.mainTextureOffset = tmp2;
		}
		transform.Translate(new Vector3(0, 0, 1)*speed);
		ray_coll = my_ray(transform.position, transform.forward, 5);
		if (ray_coll.collider != null) {
			if (ray_coll.collider.gameObject.tag == "unit" || ray_coll.collider.gameObject.tag == "building" || ray_coll.collider.gameObject.tag == "smeltery") {
				UnityEngine.Object.Destroy(this.gameObject);
				((GameObject)UnityEngine.Object.Instantiate(bullet3_flare, ray_coll.point, transform.rotation)).transform.localScale = (transform.localScale * 3);
				if (ray_coll.collider.gameObject.name == "worker") {
					worker_s = (ray_coll.collider.gameObject.GetComponent("worker_s") as worker_s);
					worker_s.hp = (worker_s.hp - power);
					worker_s.speed = 5;
				}
				if (ray_coll.collider.gameObject.name == "spider") {
					spider_s = (ray_coll.collider.gameObject.GetComponent("spider_s") as spider_s);
					spider_s.hp = (spider_s.hp - power);
					spider_s.speed = 5;
					// Only a spider without an enemy is given host, so a spider that already has a
					// target keeps it.
					if (spider_s.enemy == null) spider_s.enemy = host;
				}
				if (ray_coll.collider.gameObject.tag == "building" || ray_coll.collider.gameObject.tag == "smeltery") ray_coll.collider.gameObject.SendMessage("damage", power);
			}
			if (ray_coll.collider.gameObject.name == "Terrain") UnityEngine.Object.Destroy(this.gameObject);
		}
		step++;
		// The shot lasts at most 100 steps, about 300 units at speed 3.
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
