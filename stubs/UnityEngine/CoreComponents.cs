// Stand-in for UnityEngine's built-in components: Camera, physics, rendering, audio, legacy animation and particles (no output, state only).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		/// <summary>
		/// Read-only and always the screen ratio here; Unity lets code set a camera's aspect.
		/// </summary>
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get { var g = GameObject.FindWithTag("MainCamera"); return g == null ? null : g.GetComponent<Camera>(); }
		}

		[Obsolete] public static Camera mainCamera { get { return main; } }


		public Vector3 WorldToViewportPoint(Vector3 world)
		{
			var p = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			float halfH = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * p.z;
			if (halfH == 0f) halfH = 1e-6f;
			float halfW = halfH * aspect;
			return new Vector3(p.x / halfW * 0.5f + 0.5f, p.y / halfH * 0.5f + 0.5f, p.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 viewport)
		{
			float z = viewport.z;
			float halfH = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
			float halfW = halfH * aspect;
			var local = new Vector3((viewport.x - 0.5f) * 2f * halfW, (viewport.y - 0.5f) * 2f * halfH, z);
			return transform.rotation * local + transform.position;
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			var v = WorldToViewportPoint(world);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			return ViewportToWorldPoint(new Vector3(screen.x / Screen.width, screen.y / Screen.height, screen.z));
		}

		public Vector3 ScreenToViewportPoint(Vector3 screen) { return new Vector3(screen.x / Screen.width, screen.y / Screen.height, screen.z); }

		public Ray ViewportPointToRay(Vector3 viewport)
		{
			if (orthographic)
			{
				var origin = ViewportToWorldPoint(new Vector3(viewport.x, viewport.y, nearClipPlane));
				return new Ray(origin, transform.forward);
			}
			var near = ViewportToWorldPoint(new Vector3(viewport.x, viewport.y, nearClipPlane));
			// The perspective ray starts at the camera itself, while Unity's starts on the near
			// clip plane.
			return new Ray(transform.position, near - transform.position);
		}

		public Ray ScreenPointToRay(Vector3 screen) { return ViewportPointToRay(ScreenToViewportPoint(screen)); }
	}

	// ---------------- physics

	public enum ForceMode { VelocityChange = 2 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public float drag { get; set; }
		public RigidbodyConstraints constraints { get; set; }
		public Quaternion inertiaTensorRotation { get; set; } = Quaternion.identity;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity += force;
		}

		/// <summary>
		/// Empty: bodies here never sleep, while Unity wakes a sleeping body.
		/// </summary>
		public void WakeUp() { }

		internal void Step(float dt)
		{
			if (isKinematic) return;
			var v = velocity;
			if (useGravity) v += Physics.gravity * dt;
			if (drag > 0f) v *= Mathf.Clamp01(1f - drag * dt);
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
			velocity = v;
			transform.position = transform.position + v * dt;
			var w = angularVelocity;
			if ((constraints & RigidbodyConstraints.FreezeRotation) == 0 && w.sqrMagnitude > 0f)
				transform.rotation = Quaternion.Euler(w * (dt * Mathf.Rad2Deg)) * transform.rotation;
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (var t = transform; t != null; t = t.parent)
				{
					var rb = t.gameObject.FindComponent(typeof(Rigidbody)) as Rigidbody;
					if (rb != null) return rb;
				}
				return null;
			}
		}

		internal virtual Vector3 LocalSize { get { return Vector3.one; } }
		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }

		public Bounds bounds
		{
			get
			{
				var s = transform.lossyScale;
				var size = LocalSize;
				return new Bounds(transform.TransformPoint(LocalCenter),
					new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)));
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public Vector3 size { get; set; } = Vector3.one;
		internal override Vector3 LocalSize { get { return size; } }
		internal override Vector3 LocalCenter { get { return center; } }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public int direction { get; set; } = 1;
		internal override Vector3 LocalSize
		{
			get
			{
				var s = Vector3.one * (radius * 2f);
				if (direction == 0) s.x = Mathf.Max(height, s.x); else if (direction == 1) s.y = Mathf.Max(height, s.y); else s.z = Mathf.Max(height, s.z);
				return s;
			}
		}
		internal override Vector3 LocalCenter { get { return center; } }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
	}

	public class Collision
	{
		public GameObject gameObject { get { return collider.gameObject; } }
		public Collider collider { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
	}

	public struct RaycastHit
	{
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	/// Physics in its plainest form: bodies move by velocity and gravity each fixed step;
	/// collider bounds that start to overlap raise OnCollisionEnter or OnTriggerEnter.
	public static class Physics
	{
		static readonly HashSet<long> s_touching = new HashSet<long>();

		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		internal static void Reset() { s_touching.Clear(); gravity = new Vector3(0f, -9.81f, 0f); }

		static List<Collider> LiveColliders()
		{
			var list = new List<Collider>();
			foreach (var g in Engine.SceneObjects())
			{
				if (!g.activeInHierarchy) continue;
				foreach (var c in g._components)
					if (c is Collider col && col.enabled && !col._destroyed) list.Add(col);
			}
			return list;
		}

		/// <summary>
		/// Bodies only move and report new overlaps. Nothing pushes them apart, unlike Unity, and
		/// no stay or exit messages are sent.
		/// </summary>
		internal static void Step(float dt)
		{
			foreach (var g in Engine.SceneObjects())
			{
				if (!g.activeInHierarchy) continue;
				foreach (var c in g._components.ToArray())
					if (c is Rigidbody rb && !rb._destroyed) rb.Step(dt);
			}
			var cols = LiveColliders();
			var now = new HashSet<long>();
			for (int i = 0; i < cols.Count; i++)
			{
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					var ra = a.attachedRigidbody;
					var rb = b.attachedRigidbody;
					if (ra == null && rb == null) continue;
					if (ra != null && ra == rb) continue;
					// Overlap is tested on axis-aligned bounds, so a collider's rotation does not
					// shape it here, unlike Unity's oriented shapes.
					Bounds ba = a.bounds, bb = b.bounds;
					if (!ba.Intersects(bb)) continue;
					long key = ((long)Math.Min(a.GetInstanceID(), b.GetInstanceID()) << 32) | (uint)Math.Max(a.GetInstanceID(), b.GetInstanceID());
					now.Add(key);
					if (s_touching.Contains(key)) continue;
					if (a.isTrigger || b.isTrigger)
					{
						Notify(a, "OnTriggerEnter", b);
						Notify(b, "OnTriggerEnter", a);
					}
					else
					{
						Notify(a, "OnCollisionEnter", MakeCollision(a, b, ba, bb));
						Notify(b, "OnCollisionEnter", MakeCollision(b, a, bb, ba));
					}
				}
			}
			s_touching.Clear();
			s_touching.UnionWith(now);
		}

		static void Notify(Collider self, string message, object arg)
		{
			if (self._destroyed || !self.gameObject.activeInHierarchy) return;
			Engine.Guarded(() => Engine.Send(self.gameObject, message, arg));
			var rb = self.attachedRigidbody;
			if (rb != null && rb.gameObject != self.gameObject) Engine.Guarded(() => Engine.Send(rb.gameObject, message, arg));
		}

		static Collision MakeCollision(Collider self, Collider other, Bounds bs, Bounds bo)
		{
			// contact in the middle of the overlap; normal along the axis of least penetration, pointing at self
			Vector3 a0 = bs.min, a1 = bs.max, b0 = bo.min, b1 = bo.max;
			var min = new Vector3(Mathf.Max(a0.x, b0.x), Mathf.Max(a0.y, b0.y), Mathf.Max(a0.z, b0.z));
			var max = new Vector3(Mathf.Min(a1.x, b1.x), Mathf.Min(a1.y, b1.y), Mathf.Min(a1.z, b1.z));
			var point = (min + max) * 0.5f;
			var overlap = max - min;
			var d = bs.center - bo.center;
			Vector3 normal;
			if (overlap.x <= overlap.y && overlap.x <= overlap.z) normal = new Vector3(Mathf.Sign(d.x), 0f, 0f);
			else if (overlap.y <= overlap.z) normal = new Vector3(0f, Mathf.Sign(d.y), 0f);
			else normal = new Vector3(0f, 0f, Mathf.Sign(d.z));
			return new Collision
			{
				collider = other,
				contacts = new[] { new ContactPoint { point = point, normal = normal } }
			};
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity); }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = default(RaycastHit);
			bool found = false;
			foreach (var c in LiveColliders())
			{
				// Triggers are always skipped here, while Unity's raycasts hit triggers by
				// default.
				if (c.isTrigger) continue;
				float d;
				if (!c.bounds.IntersectRay(ray, out d) || d > distance) continue;
				if (found && d >= hitInfo.distance) continue;
				found = true;
				hitInfo = new RaycastHit { collider = c, distance = d };
			}
			return found;
		}
	}

	// ---------------- rendering

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader; Unity returns null when no shader has that name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> _floats = new Dictionary<string, float>();

		public Material(Shader shader) { this.shader = shader; }

		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 2000;
		public Texture mainTexture { get; set; }

		public void SetFloat(string propertyName, float value) { _floats[propertyName] = value; }
		public float GetFloat(string propertyName) { return _floats.TryGetValue(propertyName, out var v) ? v : 0f; }
		/// <summary>
		/// Ignored here, unlike Unity, which stores the color on the material.
		/// </summary>
		public void SetColor(string propertyName, Color value) { }
	}

	public class Renderer : Component
	{
		Material _material;

		public Material sharedMaterial { get { return _material ?? (_material = new Material((Shader)null) { name = "Default" }); } set { _material = value; } }
		/// <summary>
		/// Returns the shared material itself; Unity's getter gives the renderer its own copy on
		/// first use.
		/// </summary>
		public Material material { get { return sharedMaterial; } set { _material = value; } }
		/// <summary>
		/// A box at the position, sized by scale; Unity's bounds follow the mesh.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; } = 1;
		public virtual int height { get; set; } = 1;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	// ---------------- audio

	public class AudioClip : Object
	{
		public float length { get; set; } = 1f;
	}

	/// Keeps the clip, volume, pitch, loop and playing state; nothing is heard.
	public class AudioSource : Behaviour
	{
		bool _playing;
		float _startedAt;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }

		public bool isPlaying
		{
			get
			{
				if (!_playing || clip == null) return false;
				if (!loop && Time.realtimeSinceStartup - _startedAt >= clip.length / Mathf.Max(0.01f, Mathf.Abs(pitch))) _playing = false;
				return _playing;
			}
		}

		public void Play() { _playing = true; _startedAt = Time.realtimeSinceStartup; }
		public void Stop() { _playing = false; }
	}

	// ---------------- legacy animation

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
	}

	public class AnimationState
	{
		internal Animation _owner;
		public string name { get; internal set; }
		public AnimationClip clip { get; internal set; }
		public float speed { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
		public float length { get { return clip.length; } }
	}

	/// Legacy Animation: states keep their settings; a clip plays for its length (1 s) unless it loops.
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();
		AnimationState _playing;
		float _startedAt;

		public AnimationClip clip { get; set; } = new AnimationClip { name = "Default" };
		public WrapMode wrapMode { get; set; }

		public AnimationState this[string name]
		{
			get
			{
				if (!_states.TryGetValue(name, out var s))
					_states[name] = s = new AnimationState { _owner = this, name = name, clip = name == clip.name ? clip : new AnimationClip { name = name } };
				return s;
			}
		}

		public bool isPlaying
		{
			get
			{
				if (_playing == null) return false;
				var mode = _playing.wrapMode != WrapMode.Default ? _playing.wrapMode : wrapMode;
				if (mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever) return true;
				if (Time.time - _startedAt >= _playing.length / Mathf.Max(0.01f, Mathf.Abs(_playing.speed))) _playing = null;
				return _playing != null;
			}
		}

		public bool Play() { return Play(clip.name); }
		/// <summary>
		/// Any name plays here, with a 1-second clip made up for unknown names; Unity returns false
		/// when the clip is missing.
		/// </summary>
		public bool Play(string animation) { _playing = this[animation]; _startedAt = Time.time; return true; }
		public void Stop() { _playing = null; }
	}

	// ---------------- particles (legacy and Shuriken): settings only

	public class ParticleEmitter : Component
	{
		public float minSize { get; set; }
		public float maxSize { get; set; }
		public float maxEnergy { get; set; }
		public float minEmission { get; set; }
		public float maxEmission { get; set; }
		public Vector3 worldVelocity { get; set; }
		public Vector3 rndVelocity { get; set; }
		/// <summary>
		/// Empty: no particle is emitted, unlike Unity.
		/// </summary>
		public void Emit() { }
	}

	public class ParticleAnimator : Component
	{
		public float sizeGrow { get; set; }
	}

	public class ParticleSystem : Component
	{
		public float startLifetime { get; set; } = 1f;
		public void Play(bool withChildren) { }
	}
}
