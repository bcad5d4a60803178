// Stand-in for the Unity engine: the cameras, physics, audio and display components that src/ calls.
// It is no renderer: sounds come out as printed lines.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public bool orthographic;
		public float orthographicSize = 5;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get { return Host.Scene.Where(o => o.tag == "MainCamera").Select(o => o.camera).FirstOrDefault(c => c && c.enabled); }
		}

		/// <summary>Pixel (0, 0) is the bottom left of the 800 x 600 screen.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float aspect = (float)Screen.width / Screen.height;
			float x = position.x / Screen.width * 2 - 1, y = position.y / Screen.height * 2 - 1;
			if (orthographic)
				return new Ray(transform.position + transform.rotation * new Vector3(x * orthographicSize * aspect, y * orthographicSize, 0), transform.forward);
			float tan = MathF.Tan(fieldOfView * MathF.PI / 360);
			Vector3 direction = new Vector3(x * tan * aspect, y * tan, 1);
			return new Ray(transform.position, transform.rotation * (direction / direction.magnitude));
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public struct LayerMask
	{
		int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

		public static int NameToLayer(string layerName)
		{
			switch (layerName)
			{
				case "Default": return 0;
				case "UI": return 5;
				case "2D": return 8;
				default: return -1;
			}
		}
	}

	/// <summary>A box the size of its object's scale.</summary>
	public class Collider : Component
	{
		/// <summary>Distance along the ray to the box, or null where the ray misses it.</summary>
		internal float? Hit(Ray ray, float distance)
		{
			Quaternion inverse = Quaternion.Inverse(transform.rotation);
			Vector3 o = inverse * (ray.origin - transform.position), d = inverse * ray.direction, s = transform.lossyScale;
			float[] origin = { o.x, o.y, o.z }, direction = { d.x, d.y, d.z }, half = { Math.Abs(s.x) / 2, Math.Abs(s.y) / 2, Math.Abs(s.z) / 2 };
			float near = 0, far = distance;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(direction[i]) < 1e-9f)
				{
					if (Math.Abs(origin[i]) > half[i]) return null;
					continue;
				}
				float a = (-half[i] - origin[i]) / direction[i], b = (half[i] - origin[i]) / direction[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
				if (near > far) return null;
			}
			return near;
		}
	}

	public static class Physics
	{
		/// <summary>No collisions are simulated, so there is nothing to change.</summary>
		public static void IgnoreLayerCollision(int layer1, int layer2) { }

		/// <summary>The nearest Collider of an active object on a layer in the mask.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			foreach (GameObject o in Host.Scene.Where(o => (layerMask & (1 << o.layer)) != 0))
				foreach (Collider c in o.components.OfType<Collider>())
				{
					float? hit = c.Hit(ray, distance);
					if (hit == null) continue;
					distance = hit.Value;
					hitInfo.collider = c;
				}
			return hitInfo.collider != null;
		}
	}

	public enum ForceMode { Force, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		internal float mass = 1;
		public bool useGravity = true;
		public Vector3 velocity;
		Vector3 force, angularVelocity;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.Force) this.force = this.force + force;
			else velocity = velocity + (mode == ForceMode.Impulse ? force / mass : force);
		}

		/// <summary>src/ calls it with VelocityChange: the angular velocity, in radians a second, changes at once.</summary>
		public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			angularVelocity = angularVelocity + transform.rotation * torque;
		}

		/// <summary>One fixed step: gravity and the frame's forces change the velocity, which moves the object.</summary>
		internal void Step(float dt)
		{
			if (useGravity) velocity = velocity + new Vector3(0, -9.81f, 0) * dt;
			velocity = velocity + force / mass * dt;
			force = Vector3.zero;
			transform.position = transform.position + velocity * dt;
			float angle = angularVelocity.magnitude;
			if (angle > 0)
				transform.rotation = System.Numerics.Quaternion.CreateFromAxisAngle(angularVelocity / angle, angle * dt) * (System.Numerics.Quaternion)transform.rotation;
		}
	}

	public class AudioClip : Object
	{
		/// <summary>A blank placeholder clip of that length in seconds.</summary>
		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public float length { get; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		bool playing;
		double startTime;

		/// <summary>True from Play until the clip's length has passed, unless it loops.</summary>
		public bool isPlaying { get { return playing && clip != null && (loop || Host.time - startTime < clip.length); } }

		public void Play()
		{
			if (clip == null) return;
			playing = true;
			startTime = Host.time;
			Host.Print("play " + clip.name);
		}

		public void Stop() { playing = false; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);

		public Material(string name) { this.name = name; }
	}

	public class Light : Behaviour
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	/// <summary>Alive from when its object first becomes active for its duration and its particles' lifetime.</summary>
	public class ParticleSystem : Component
	{
		internal float duration = 1, startLifetime = 1;
		double startTime;

		internal override void Wake() { startTime = Host.time; }

		public bool IsAlive() { return Host.time - startTime < duration + startLifetime; }
		public bool isStopped { get { return !IsAlive(); } }
	}
}
