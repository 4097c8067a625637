/*
 * Animates a spinning, growing blast whose root scale rises 0.2 per step. Two spheres
 * counter-rotate and fade together, and four other objects flicker at the same alpha. The object
 * destroys itself once alpha runs out.
 */
using System;
using UnityEngine;

[Serializable]
public class bullet5_exp_s : MonoBehaviour
{
	public GameObject sphere1;

	public GameObject sphere2;

	private float alpha;

	private float alpha2;

	public GameObject l1;

	public GameObject l2;

	public GameObject l3;

	public GameObject l4;

	public GameObject flare;

	private int i;

	public bullet5_exp_s()
	{
		alpha = 2f;
		alpha2 = 2f;
	}

	public virtual void Start()
	{
		i = 0;
		// Spawns ten flares at ten times this object's scale.
		while (i < 10)
		{
			((GameObject)Instantiate(flare, transform.position, transform.rotation)).transform.localScale = transform.localScale * 10f;
			i++;
		}
	}

	public virtual void FixedUpdate()
	{
		transform.Rotate(5f, 5f, 5f);
		sphere1.transform.Rotate(15f, 15f, 15f);
		sphere2.transform.Rotate(-15f, -15f, -15f);
		transform.localScale += new Vector3(0.2f, 0.2f, 0.2f);
		// Starting at 2 and dropping 0.07 per step, alpha stays positive for 29 steps. On the 30th
		// step it is about -0.03, which triggers destruction.
		if (alpha > 0f)
		{
			alpha -= 0.07f;
		}
		else
		{
			UnityEngine.Object.Destroy(gameObject);
		}
		sphere1.renderer.material.SetColor("_TintColor", new Color(1f, 1f, 1f, alpha));
		sphere2.renderer.material.SetColor("_TintColor", new Color(1f, 1f, 1f, alpha));
		alpha2 = alpha;
		// Each step has an even chance of hiding all four flicker objects.
		if (UnityEngine.Random.value > 0.5f)
		{
			alpha2 = 0f;
		}
		l1.renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 1f, alpha2));
		l2.renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 1f, alpha2));
		l3.renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 1f, alpha2));
		l4.renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 1f, alpha2));
	}

	public virtual void Main()
	{
	}
}
