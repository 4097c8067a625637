/*
 * Flies a rocket forward 2.5 units per physics step and ray-casts 5 units ahead after each move. A
 * hit on an enemy or enemy building deals power damage and grants the host 30 experience. It also
 * spawns an explosion at six times the rocket's scale, plus a sound object when the camera is
 * near. Terrain just ends the rocket, and 100 steps cap its travel at about 250 units. set_camera
 * must run before any hit, because the sound check reads my_camera unconditionally.
 */
using System;
using UnityEngine;

[Serializable]
public class cannon4_rocket_s : MonoBehaviour
{
	private float speed = 2.5f;

	public GameObject bullet1_flare;

	private int step;

	private RaycastHit ray_coll;

	public GameObject exp;

	private float power;

	private spider_s host_s;

	private enemy_s enemy_s;

	public GameObject sound_exp;

	private float cam_f_x;

	private float cam_f_z;

	private GameObject my_camera;

	/// <summary>
	/// Spawns one flare at three times the rocket's scale.
	/// </summary>
	public virtual void Start()
	{
		((GameObject)Instantiate(bullet1_flare, transform.position, transform.rotation)).transform.localScale = transform.localScale * 3f;
	}

	public virtual void FixedUpdate()
	{
		transform.Translate(Vector3.forward * speed);
		ray_coll = my_ray(transform.position, transform.forward, 5f);
		if (ray_coll.collider != null)
		{
			if (ray_coll.collider.gameObject.tag == "enemy")
			{
				this.enemy_s = ray_coll.collider.gameObject.GetComponent("enemy_s") as enemy_s;
				this.enemy_s.hp -= power;
				// The hit enemy's enemy field takes the host's object only while it is still
				// unset.
				if (this.enemy_s.enemy == null && host_s != null)
				{
					this.enemy_s.enemy = host_s.gameObject;
				}
				if (host_s != null)
				{
					host_s.gameObject.SendMessage("add_exp", 30);
				}
				// Destroy is deferred to the end of the frame, so the position and scale below
				// still read the rocket.
				UnityEngine.Object.Destroy(gameObject);
				((GameObject)Instantiate(exp, ray_coll.point, transform.rotation)).transform.localScale = transform.localScale * 6f;
				cam_f_x = Mathf.Abs(my_camera.transform.position.x - transform.position.x);
				cam_f_z = my_camera.transform.position.z - transform.position.z;
				// Sound is allowed only within 200 units in x and for a z offset strictly between
				// -260 and 40; for example, an offset of -300 stays silent.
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
				((GameObject)Instantiate(exp, ray_coll.point, transform.rotation)).transform.localScale = transform.localScale * 6f;
				// The building handles damage through a damage method. With default SendMessage
				// options, a missing receiver logs an error.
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
		if (step == 100)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual RaycastHit my_ray(Vector3 start_pos, Vector3 dir, float dist)
	{
		RaycastHit hitInfo = default(RaycastHit);
		// This equals dir normalized. A miss returns a default hit whose collider is null.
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
