// Stand-in for the Unity engine's components and assets the game uses (colliders and trigger physics,
// camera, Animator/Animation, AudioSource, ParticleSystem, renderers, textures, clips, text assets, WWW,
// AndroidJavaClass). Own code: no rendering and no sound; each keeps the state the game reads.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>Trigger shapes in the x-y plane of the 2D game: a sphere is a circle, a box an upright rectangle.</summary>
	public abstract class Collider : Component
	{
		public bool enabled = true;
		internal abstract Vector3 Half { get; }
		internal Vector3 WorldCenter { get { return transform.position; } }

		internal bool Overlaps(Collider other)
		{
			if (this is SphereCollider) return other.OverlapsCircle(WorldCenter, Half.x);
			if (other is SphereCollider) return OverlapsCircle(other.WorldCenter, other.Half.x);
			Vector3 a = WorldCenter, b = other.WorldCenter, ha = Half, hb = other.Half;
			return Math.Abs(a.x - b.x) <= ha.x + hb.x && Math.Abs(a.y - b.y) <= ha.y + hb.y;
		}

		internal bool OverlapsCircle(Vector3 c, float r)
		{
			Vector3 p = WorldCenter, h = Half;
			if (this is SphereCollider) {
				float dx = p.x - c.x, dy = p.y - c.y, rr = h.x + r;
				return dx * dx + dy * dy <= rr * rr;
			}
			float nx = Mathf.Clamp(c.x, p.x - h.x, p.x + h.x) - c.x, ny = Mathf.Clamp(c.y, p.y - h.y, p.y + h.y) - c.y;
			return nx * nx + ny * ny <= r * r;
		}
	}

	public sealed class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override Vector3 Half
		{
			get {
				Vector3 s = transform.lossyScale;
				float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
				return new Vector3(r, r, r);
			}
		}
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 Half
		{
			get { Vector3 s = transform.lossyScale; return new Vector3(Math.Abs(size.x * s.x) / 2f, Math.Abs(size.y * s.y) / 2f, Math.Abs(size.z * s.z) / 2f); }
		}
	}

	public static class Physics
	{
		public static Collider[] OverlapSphere(Vector3 position, float radius) { return Engine.OverlapSphere(position, radius); }
	}

	/// <summary>An orthographic camera over Screen.width x Screen.height pixels, without rotation.</summary>
	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get {
				GameObject go = GameObject.FindWithTag("MainCamera");
				return go != null ? go.GetComponent<Camera>() : null;
			}
		}

		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / HalfWidth * Screen.width / 2f + Screen.width / 2f,
				(p.y - c.y) / orthographicSize * Screen.height / 2f + Screen.height / 2f, p.z - c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (s.x - Screen.width / 2f) / (Screen.width / 2f) * HalfWidth,
				c.y + (s.y - Screen.height / 2f) / (Screen.height / 2f) * orthographicSize, c.z + s.z);
		}
	}

	/// <summary>State machine of one layer: transitions["State|trigger"] gives the next state, whose clip has the state's name.</summary>
	public sealed class Animator : Behaviour
	{
		public string state;
		public Dictionary<string, string> transitions = new Dictionary<string, string>();

		public void SetTrigger(string name)
		{
			string next;
			if (transitions.TryGetValue(state + "|" + name, out next)) state = next;
		}

		public AnimationInfo[] GetCurrentAnimationClipState(int layerIndex)
		{
			if (string.IsNullOrEmpty(state)) return new AnimationInfo[0];
			return new AnimationInfo[] { new AnimationInfo { clip = new AnimationClip { name = state } } };
		}
	}

	public struct AnimationInfo
	{
		public AnimationClip clip;
	}

	public sealed class AnimationClip : Object { }

	public enum QueueMode { CompleteOthers = 0 }

	public sealed class AnimationState
	{
		public string name;
		public float speed = 1f;
	}

	/// <summary>Legacy animation: named states with their speed.</summary>
	public sealed class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get {
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}
		public void CrossFadeQueued(string name, float fadeLength = 0.3f, QueueMode queue = QueueMode.CompleteOthers) { }
	}

	/// <summary>Keeps what would play: no sound output.</summary>
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public float minDistance = 1f;
		public float time;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
	}

	public sealed class ParticleSystem : Component
	{
		public void Play() { }
		public void Stop() { }
	}

	public class Renderer : Component
	{
		Material _material;
		public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }
		public Material sharedMaterial { get { return material; } set { material = value; } }
	}
	public sealed class MeshRenderer : Renderer { }

	public sealed class Material : Object
	{
		public Texture mainTexture;
		public int renderQueue = 2000;
	}

	/// <summary>Art placeholders: named, blank.</summary>
	public class Texture : Object { }
	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}
	public sealed class AudioClip : Object
	{
		public float length;
	}
	public sealed class TextAsset : Object
	{
		readonly string _text;
		public TextAsset(string text) { _text = text; }
		public string text { get { return _text; } }
	}

	/// <summary>A real HTTP GET; a coroutine that yields it resumes when it is done.</summary>
	public sealed class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<string> task;

		public WWW(string url) { task = client.GetStringAsync(url); }
		public bool isDone { get { return task.IsCompleted; } }
		public string text { get { return task.Status == TaskStatus.RanToCompletion ? task.Result : string.Empty; } }
		// Frames run faster than the clock, so the frame that checks a request waits for its answer.
		internal bool WaitDone()
		{
			try { task.Wait(TimeSpan.FromSeconds(10)); } catch (AggregateException) { }
			return true;
		}
	}

	/// <summary>The Java side is not there: a static call is logged.</summary>
	public sealed class AndroidJavaClass : IDisposable
	{
		readonly string className;
		public AndroidJavaClass(string className) { this.className = className; }
		public void CallStatic(string methodName, params object[] args) { Debug.Log("AndroidJavaClass " + className + "." + methodName); }
		public void Dispose() { }
	}

	public enum KeyCode
	{
		Escape = 27, A = 97, D = 100, Home = 278, Menu = 319
	}
}
