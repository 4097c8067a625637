/*
 * A flare that drifts along its local x axis, fades and shrinks, and removes itself on its
 * fifteenth physics step.
 */
using System;
using UnityEngine;

[Serializable]
public class bullet5_flare_s : MonoBehaviour
{
	private int rel;

	private float alpha;

	public bullet5_flare_s()
	{
		alpha = 1f;
	}

	public virtual void Start()
	{
		transform.Rotate(90f, 0f, UnityEngine.Random.value * 360f);
	}

	public virtual void FixedUpdate()
	{
		alpha -= 0.1f;
		rel++;
		if (rel < 15)
		{
			// The drift scales with the current size; for example, scale 3 moves 0.12 and then
			// shrinks to 2.8.
			transform.Translate(Vector3.right * (0.04f * transform.localScale.x));
			renderer.material.SetColor("_TintColor", new Color(1f, 1f, 1f, alpha));
			transform.localScale -= new Vector3(0.2f, 0.2f, 0.2f);
		}
		else
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
