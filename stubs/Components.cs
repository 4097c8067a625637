// Stand-in for the engine: colliders and ray casts, rigid bodies, renderers, cameras, terrain,
// animation, particles and textures. They hold their values; only what the scripts rely on acts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;
		// Distance along the ray to where it enters this collider, or a negative number for a miss.
		internal abstract float Hit(Ray ray);
		internal abstract bool Contains(Vector3 point);
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override bool Contains(Vector3 point)
		{
			Vector3 p = transform.InverseTransformPoint(point) - center;
			return Math.Abs(p.x) <= size.x / 2 && Math.Abs(p.y) <= size.y / 2 && Math.Abs(p.z) <= size.z / 2;
		}

		internal override float Hit(Ray ray)
		{
			Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - center - o;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float half = size[i] / 2;
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (Math.Abs(o[i]) > half) return -1;
					continue;
				}
				float a = (-half - o[i]) / d[i], b = (half - o[i]) / d[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			return near <= far && near >= 0 ? near : -1;
		}
	}

	// The flat ground: the plane through the object's position, as large as its Terrain's data.
	public class TerrainCollider : Collider
	{
		internal override bool Contains(Vector3 point) { return false; }
		internal override float Hit(Ray ray)
		{
			Vector3 origin = transform.position;
			if (Math.Abs(ray.direction.y) < 1e-9f) return -1;
			float t = (origin.y - ray.origin.y) / ray.direction.y;
			if (t < 0) return -1;
			Vector3 p = ray.GetPoint(t);
			Terrain terrain = GetComponent<Terrain>();
			if (terrain != null)
			{
				Vector3 size = terrain.terrainData.size;
				if (p.x < origin.x || p.x > origin.x + size.x || p.z < origin.z || p.z > origin.z + size.z) return -1;
			}
			return t;
		}
	}

	public static class Physics
	{
		internal static readonly List<Collider[]> ignored = new List<Collider[]>();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			var ray = new Ray(origin, direction);
			hit = new RaycastHit();
			float best = distance;
			foreach (GameObject o in Engine.objects)
				foreach (Component c in o.components)
				{
					var collider = c as Collider;
					if (collider == null || c.destroyed || !collider.enabled || collider.Contains(origin)) continue;
					float t = collider.Hit(ray);
					if (t < 0 || t > best) continue;
					best = t;
					hit.collider = collider;
					hit.distance = t;
					hit.point = ray.GetPoint(t);
				}
			return hit.collider != null;
		}
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			return Raycast(ray.origin, ray.direction, out hit, distance);
		}

		public static void IgnoreCollision(Collider a, Collider b) { IgnoreCollision(a, b, true); }
		public static void IgnoreCollision(Collider a, Collider b, bool ignore)
		{
			ignored.RemoveAll(p => p[0] == a && p[1] == b);
			if (ignore) ignored.Add(new[] { a, b });
		}
	}

	/// <summary>
	/// This stub keeps only a velocity, while Unity's Rigidbody also has mass, gravity and forces.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity = Vector3.zero;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		public Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public void SetColor(string property, Color value)
		{
			colors[property] = value;
			if (property == "_Color") color = value;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		internal override void CopyTo(Component clone, Dictionary<Object, Object> map)
		{
			var r = (Renderer)clone;
			r.enabled = enabled;
			r.material = new Material { name = material.name, color = material.color, mainTextureOffset = material.mainTextureOffset,
				colors = new Dictionary<string, Color>(material.colors) };
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		float Aspect() { return (float)Screen.width / Screen.height; }
		float TanHalf() { return (float)Math.Tan(fieldOfView * Math.PI / 360); }

		public Ray ScreenPointToRay(Vector3 screen)
		{
			float vx = (2 * screen.x / Screen.width - 1) * TanHalf() * Aspect();
			float vy = (2 * screen.y / Screen.height - 1) * TanHalf();
			return new Ray(transform.position, transform.rotation * new Vector3(vx, vy, 1));
		}

		// x and y in 0..1 across the screen, z the depth in front of the camera.
		public Vector3 WorldToViewportPoint(Vector3 world)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			float x = p.x / (p.z * TanHalf() * Aspect()), y = p.y / (p.z * TanHalf());
			return new Vector3((x + 1) / 2, (y + 1) / 2, p.z);
		}
	}

	public class TerrainData : Object
	{
		public Vector3 size = new Vector3(2000, 600, 2000);
	}

	public class Terrain : Component
	{
		public TerrainData terrainData = new TerrainData();
		public static Terrain activeTerrain
		{
			get
			{
				GameObject o = Engine.objects.Find(g => !g.destroyed && g.GetComponent<Terrain>() != null);
				return o == null ? null : o.GetComponent<Terrain>();
			}
		}
	}

	public class AnimationClip : Object { }

	public class Animation : Behaviour
	{
		public readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		public string playing = "";
		public void AddClip(AnimationClip clip, string clipName) { clips[clipName] = clip; }
		/// <summary>
		/// Switches to the clip at once, where Unity blends it in over a default fade time.
		/// </summary>
		public void CrossFade(string clipName) { playing = clipName; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		/// <summary>
		/// Width and height are dropped, unlike Unity, whose texture keeps its size.
		/// </summary>
		public Texture2D(int width, int height) { }
	}
}
