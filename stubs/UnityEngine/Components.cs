// Stand-in for the engine's built-in components and services that the game's scripts call:
// Animation, Animator, Rigidbody, colliders, Camera, Material, textures, audio, GUITexture,
// Input, Time, PlayerPrefs (in memory), Application, Debug and Resources (blank placeholders).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationState
	{
		public string name;
		public float length = 1;
		public float speed = 1;
		internal float time;
		internal bool playing;
		public float normalizedTime { get { return time / length; } set { time = value * length; } }
	}

	public class Animation : Behaviour
	{
		List<AnimationState> clips = new List<AnimationState>();

		/// <summary>Added by the scene, as the engine's clip list.</summary>
		public void AddClip(string name, float length)
		{
			clips.Add(new AnimationState { name = name, length = length });
		}

		public AnimationState this[string name] { get { return clips.Find(s => s.name == name); } }

		public bool Play() { return clips.Count > 0 && Play(clips[0].name); }

		/// <summary>Restarts that clip and stops the others.</summary>
		public bool Play(string name)
		{
			AnimationState clip = this[name];
			if (clip == null) return false;
			Stop();
			clip.playing = true;
			return true;
		}

		public bool IsPlaying(string name)
		{
			AnimationState clip = this[name];
			return clip != null && clip.playing;
		}

		public void Stop()
		{
			foreach (AnimationState s in clips)
			{
				s.playing = false;
				s.time = 0;
			}
		}

		/// <summary>The clip playing now, for the host's show command.</summary>
		public string playing { get { AnimationState s = clips.Find(c => c.playing); return s == null ? null : s.name; } }

		internal void Advance(float dt)
		{
			foreach (AnimationState s in clips)
			{
				if (!s.playing) continue;
				s.time += dt * s.speed;
				// Any clip that reaches its length stops, and every other clip is reset with it,
				// as if each clip were set to play once. Unity loops a clip whose wrap mode is
				// Loop.
				if (s.time >= s.length) Stop();
			}
		}

		internal override Component Clone()
		{
			Animation copy = (Animation)base.Clone();
			copy.clips = new List<AnimationState>();
			foreach (AnimationState s in clips)
			{
				copy.AddClip(s.name, s.length);
			}
			return copy;
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, int> integers = new Dictionary<string, int>();
		public void SetInteger(string name, int value) { integers[name] = value; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool isKinematic;
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void AddForce(float x, float y, float z)
		{
			velocity += new Vector3(x, y, z) / mass * 0.02f;
		}

		/// <summary>Moves by the velocity under gravity, rests on the ground at y = 0 and slows
		/// with friction while it rolls.</summary>
		internal void Move(float dt, float radius)
		{
			// Gravity, the ground at y = 0 and the velocity are applied even when isKinematic is
			// set. Unity's physics does not move a kinematic body by its velocity.
			Vector3 v = velocity;
			v.y -= 9.81f * dt;
			Vector3 p = transform.position + v * dt;
			if (p.y <= radius)
			{
				p.y = radius;
				v.y = v.y < -2 ? -v.y * 0.5f : 0;
				float keep = Mathf.Max(0, 1 - dt);
				v.x *= keep;
				v.z *= keep;
			}
			velocity = v;
			transform.position = p;
		}
	}

	public class Collider : Behaviour
	{
		public bool isTrigger;
		public Vector3 center;
		public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
		internal Vector3 Center() { return transform.position + transform.rotation * center; }
		internal virtual float Extent() { return 0; }

		internal bool Overlaps(Collider other)
		{
			BoxCollider box = this as BoxCollider ?? other as BoxCollider;
			Collider round = box == this ? other : this;
			// Two boxes never count as overlapping here, and a box's extents ignore its rotation.
			// Unity's physics does collide boxes with each other.
			if (box != null && round is BoxCollider) return false;
			if (box != null)
			{
				Vector3 c = box.Center(), p = round.Center(), h = box.size / 2;
				Vector3 d = new Vector3(Mathf.Clamp(p.x, c.x - h.x, c.x + h.x), Mathf.Clamp(p.y, c.y - h.y, c.y + h.y), Mathf.Clamp(p.z, c.z - h.z, c.z + h.z));
				return (d - p).magnitude < round.Extent();
			}
			return (Center() - other.Center()).magnitude < Extent() + other.Extent();
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override float Extent() { return radius; }
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		internal override float Extent() { return radius; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Collision
	{
		public Collider collider { get; private set; }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
		public GameObject gameObject { get { return collider.gameObject; } }
		internal Collision(Collider collider) { this.collider = collider; }
	}

	public class Camera : Behaviour
	{
		public int cullingMask = -1;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null) return c;
				}
				return null;
			}
		}

		/// <summary>A plain projection onto an 800 x 480 screen seen from above the pitch.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			// The camera's own position and settings are ignored. Unity projects through the
			// camera's transform and projection.
			return new Vector3(400 + p.x * 7, 240 + p.z * 3.5f, p.y);
		}
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Sprite : Object { }

	public class Material : Object
	{
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetTexture(string property, Texture texture) { textures[property] = texture; }
		public Texture GetTexture(string property) { Texture t; textures.TryGetValue(property, out t); return t; }
	}

	public class AudioClip : Object { }

	/// <summary>Sound is not played here; enabled is what the sound toggles change.</summary>
	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) { }
		public void Stop() { }
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public bool HitTest(Vector3 screenPosition) { return isActiveAndEnabled && pixelInset.Contains(screenPosition); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>Axes, buttons and touches, set by the host.</summary>
	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static Touch[] current = new Touch[0];

		public static float GetAxis(string name) { float v; axes.TryGetValue(name, out v); return v; }
		public static bool GetButton(string name) { return held.Contains(name); }
		public static bool GetButtonDown(string name) { return down.Contains(name); }
		public static bool GetButtonUp(string name) { return up.Contains(name); }
		public static int touchCount { get { return current.Length; } }
		public static Touch[] touches { get { return current; } }

		public static void SetAxis(string name, float value) { axes[name] = Mathf.Clamp(value, -1, 1); }
		public static void Press(string button) { if (held.Add(button)) down.Add(button); }
		public static void Release(string button) { if (held.Remove(button)) up.Add(button); }
		public static void SetTouches(Touch[] touches) { current = touches; }
		public static void ClearTouches() { current = new Touch[0]; }

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
		}

		internal static void Clear()
		{
			axes.Clear();
			held.Clear();
			EndFrame();
			ClearTouches();
		}
	}

	public static class Time
	{
		/// <summary>
		/// Every frame here lasts a fixed 1/30 s, where Unity measures each frame.
		/// </summary>
		public static float deltaTime = 1f / 30f;
		public static float time;
		public static float timeScale = 1;
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
		public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void Save() { }
		public static void DeleteAll() { values.Clear(); }
		public static IEnumerable<KeyValuePair<string, object>> All { get { return values; } }
	}

	public enum RuntimePlatform { Android, IPhonePlayer, WindowsEditor }

	public static class Application
	{
		/// <summary>
		/// Fixed at Android here, where Unity reports the platform the game runs on.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

		public static void Quit()
		{
			Console.WriteLine("[Application] quit");
			Engine.QuitRequested = true;
		}

		public static void LoadLevel(string name) { Engine.LoadScene(name); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
	}

	/// <summary>The art is not in the repository: every path gives a blank texture named after it.</summary>
	public static class Resources
	{
		/// <summary>
		/// A path with no asset gives null in Unity, but here it too gives a texture.
		/// </summary>
		public static Object Load(string path) { return new Texture2D { name = path }; }

		/// <summary>Every live object of the type, active or not (GameObjects only here).</summary>
		public static Object[] FindObjectsOfTypeAll(Type type) { return Engine.objects.ToArray(); }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string name) { Engine.LoadScene(name); }
	}
}
