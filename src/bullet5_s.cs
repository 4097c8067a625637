/*
 * Moves a projectile with two counter-spinning spheres forward each physics step and ray-casts
 * ahead for hits. An enemy or enemy building hit deals damage, grants the host 30 experience and
 * spawns an explosion at the hit point. It also spawns a sound object when the camera is near.
 * set_power, set_host and set_camera supply what the hit code reads, and my_camera must be set
 * before any hit or the distance check throws. Terrain or 150 steps also end it.
 */
using System;
using UnityEngine;

[Serializable]
public class bullet5_s : MonoBehaviour
{
	private float speed = 3;

	public GameObject bullet5_flare;

	private int step;

	private RaycastHit ray_coll;

	public GameObject sphere1;

	public GameObject sphere2;

	private int angle;

	private int i;

	public GameObject exp;

	private float power;

	private spider_s host_s;

	private enemy_s enemy_s;

	public GameObject sound_exp;

	private float cam_f_x;

	private float cam_f_z;

	private GameObject my_camera;

	public virtual void Start()
	{
		i = 0;
		while (i < 5)
		{
			((GameObject)Instantiate(bullet5_flare, transform.position, transform.rotation)).transform.localScale = transform.localScale * 2f;
			i++;
		}
	}

	public virtual void FixedUpdate()
	{
		// Both spheres share the 270 tilt but use +angle and -angle, so they spin in opposite
		// directions at 10 degrees per step.
		angle += 10;
		sphere1.transform.rotation = Quaternion.Euler(270f, angle, 0f);
		sphere2.transform.rotation = Quaternion.Euler(270f, -angle, 0f);
		transform.Translate(Vector3.forward * speed);
		ray_coll = my_ray(transform.position, transform.forward, 5f);
		if (ray_coll.collider != null)
		{
			if (ray_coll.collider.gameObject.tag == "enemy")
			{
				this.enemy_s = ray_coll.collider.gameObject.GetComponent("enemy_s") as enemy_s;
				// Enemies take power plus 10, while buildings below take only power.
				this.enemy_s.hp -= power + 10f;
				if (this.enemy_s.enemy == null && host_s != null)
				{
					this.enemy_s.enemy = host_s.gameObject;
				}
				if (host_s != null)
				{
					host_s.gameObject.SendMessage("add_exp", 30);
				}
				UnityEngine.Object.Destroy(gameObject);
				((GameObject)Instantiate(exp, ray_coll.point, transform.rotation)).transform.localScale = transform.localScale * 0.5f;
				cam_f_x = Mathf.Abs(my_camera.transform.position.x - transform.position.x);
				cam_f_z = my_camera.transform.position.z - transform.position.z;
				// The sound plays only when the camera is under 200 units away in x and its z
				// offset lies strictly between -260 and 40. For example, camera z 100 and
				// projectile z 80 give an offset of 20, which is inside.
				if (!(cam_f_x >= 200f) && !(cam_f_z <= -260f) && !(cam_f_z >= 40f))
				{
					Instantiate(sound_exp, transform.position, Quaternion.Euler(0f, 0f, 0f));
				}
			}
			if (ray_coll.collider.gameObject.tag == "enemy_building")
			{
				if (host_s != null)
				{
					host_s.gameObject.SendMessage("add_exp", 30);
				}
				UnityEngine.Object.Destroy(gameObject);
				((GameObject)Instantiate(exp, ray_coll.point, transform.rotation)).transform.localScale = transform.localScale * 0.5f;
				ray_coll.collider.gameObject.SendMessage("damage", power);
				cam_f_x = Mathf.Abs(my_camera.transform.position.x - transform.position.x);
				cam_f_z = my_camera.transform.position.z - transform.position.z;
				if (!(cam_f_x >= 200f) && !(cam_f_z <= -260f) && !(cam_f_z >= 40f))
				{
					Instantiate(sound_exp, transform.position, Quaternion.Euler(0f, 0f, 0f));
				}
			}
			if (ray_coll.collider.gameObject.name == "Terrain")
			{
				UnityEngine.Object.Destroy(gameObject);
			}
		}
		step++;
		// At speed 3 the reach is about 450 units.
		if (step == 150)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual RaycastHit my_ray(Vector3 start_pos, Vector3 dir, float dist)
	{
		// Draws the full ray in white and a 0.1-unit stub in blue as debug lines.
		Debug.DrawRay(start_pos, (start_pos + dir - start_pos).normalized * dist, Color.white);
		Debug.DrawRay(start_pos, (start_pos + dir - start_pos).normalized * 0.1f, Color.blue);
		RaycastHit hitInfo = default(RaycastHit);
		Physics.Raycast(start_pos, (start_pos + dir - start_pos).normalized, out hitInfo, dist);
		return hitInfo;
	}

	public virtual void set_power(float value)
	{
		power = value;
	}

	public virtual void set_host(spider_s script)
	{
		host_s = script;
	}

	public virtual void set_camera(GameObject cam)
	{
		my_camera = cam;
	}

	public virtual void Main()
	{
	}
}
