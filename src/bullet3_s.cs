/*
 * Moves a projectile forward each physics step, scrolls its plane's texture and ray-casts ahead
 * for a hit. set_power and set_host feed the hit code. If power is never set it stays 0 and hits
 * deal no damage, and without a host a hit grants no experience. The projectile ends on an enemy,
 * enemy building or terrain hit, or after 100 steps.
 */
using System;
using UnityEngine;

[Serializable]
public class bullet3_s : MonoBehaviour
{
	/// <summary>
	/// Units moved per FixedUpdate. This stays below the 5-unit ray, so the previous step's ray
	/// already scanned each stretch travelled.
	/// </summary>
	private float speed = 3;

	public GameObject bullet3_flare;

	private int step;

	private RaycastHit ray_coll;

	public GameObject plane;

	private int i;

	private float power;

	private spider_s host_s;

	private enemy_s enemy_s;

	public virtual void Start()
	{
		i = 0;
		// Spawns three flares at launch, at the projectile's own scale.
		while (i < 3)
		{
			((GameObject)Instantiate(bullet3_flare, transform.position, transform.rotation)).transform.localScale = transform.localScale * 1f;
			i++;
		}
	}

	public virtual void FixedUpdate()
	{
		Vector2 mainTextureOffset = plane.renderer.material.mainTextureOffset;
		// Adds about one sixth per step. From 0 the offset reaches about 1.166 on the seventh step
		// and wraps to 0.166 rather than 0.
		mainTextureOffset.x += 0.1666f;
		plane.renderer.material.mainTextureOffset = mainTextureOffset;
		if (plane.renderer.material.mainTextureOffset.x > 1f)
		{
			Vector2 mainTextureOffset2 = plane.renderer.material.mainTextureOffset;
			mainTextureOffset2.x = 0.166f;
			plane.renderer.material.mainTextureOffset = mainTextureOffset2;
		}
		transform.Translate(Vector3.forward * speed);
		ray_coll = my_ray(transform.position, transform.forward, 5f);
		if (ray_coll.collider != null)
		{
			// Objects tagged enemy must carry enemy_s, or the hp access below throws.
			if (ray_coll.collider.gameObject.tag == "enemy")
			{
				this.enemy_s = ray_coll.collider.gameObject.GetComponent("enemy_s") as enemy_s;
				this.enemy_s.hp -= power;
				// The enemy field is filled only while unset, so the first host to hit keeps it.
				if (this.enemy_s.enemy == null && host_s != null)
				{
					this.enemy_s.enemy = host_s.gameObject;
				}
				if (host_s != null)
				{
					host_s.gameObject.SendMessage("add_exp", 25);
				}
				// Destroy takes effect after the frame, so the flare below still reads this
				// transform.
				UnityEngine.Object.Destroy(gameObject);
				((GameObject)Instantiate(bullet3_flare, ray_coll.point, transform.rotation)).transform.localScale = transform.localScale * 3f;
			}
			if (ray_coll.collider.gameObject.tag == "enemy_building")
			{
				if (host_s != null)
				{
					host_s.gameObject.SendMessage("add_exp", 25);
				}
				UnityEngine.Object.Destroy(gameObject);
				((GameObject)Instantiate(bullet3_flare, ray_coll.point, transform.rotation)).transform.localScale = transform.localScale * 3f;
				ray_coll.collider.gameObject.SendMessage("damage", power);
			}
			if (ray_coll.collider.gameObject.name == "Terrain")
			{
				UnityEngine.Object.Destroy(gameObject);
			}
		}
		step++;
		// At speed 3 this caps range at about 300 units.
		if (step == 100)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual RaycastHit my_ray(Vector3 start_pos, Vector3 dir, float dist)
	{
		RaycastHit hitInfo = default(RaycastHit);
		// start_pos + dir - start_pos is just dir. On a miss the default RaycastHit has a null
		// collider, which FixedUpdate tests.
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

	public virtual void Main()
	{
	}
}
