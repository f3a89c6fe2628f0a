// Stand-in for the Unity 4 engine (UnityEngine): not the engine, only the members the game's scripts
// call, doing their work in plain C# so the scripts run without Unity. Objects, components and their
// messages, coroutines, the frame loop and scene loading live in EngineHost (UnityEngine.Host.cs),
// which the host program (Player) drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class Object
	{
		string objname;
		internal bool destroyed;

		public string name
		{
			get { Component c = this as Component; return c != null && c.gameObject != null ? c.gameObject.name : objname; }
			set { Component c = this as Component; if (c != null) c.gameObject.name = value; else objname = value; }
		}

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		// Unity's "a destroyed object equals null".
		public static implicit operator bool(Object exists) { return !IsNull(exists); }
		public static bool operator ==(Object x, Object y)
		{
			if (IsNull(x) || IsNull(y)) return IsNull(x) && IsNull(y);
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return name; }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.Root.keep = true;
		}

		/// <summary>The first active object's component of the type, in creation order.</summary>
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in EngineHost.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					if (c is T) return (T)(object)c;
				}
			}
			return null;
		}

		/// <summary>Clones a GameObject with its whole hierarchy.</summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			// Only a GameObject can be cloned here: passing a component throws
			// InvalidCastException, while Unity clones the component's object and returns the
			// copy's component.
			return (T)(object)EngineHost.Clone((GameObject)(object)original);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken;
		internal bool started;

		public Transform transform { get { return owner.transform; } }
		public GameObject gameObject { get { return owner; } }
		public string tag { get { return owner.tag; } }
		public Renderer renderer { get { return owner.renderer; } }
		public Animation animation { get { return owner.animation; } }
		public Collider2D collider2D { get { return owner.collider2D; } }
		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }

		/// <summary>Components of the type on this object and its active descendants.</summary>
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject go in owner.Subtree())
			{
				if (go != owner && !go.activeInHierarchy) continue;
				found.AddRange(go.components.OfType<T>());
			}
			return found.ToArray();
		}
	}

	public class Behaviour : Component
	{
		bool isenabled = true;

		public bool enabled
		{
			get { return isenabled; }
			set
			{
				if (isenabled == value) return;
				isenabled = value;
				if (awoken && owner.activeInHierarchy) EngineHost.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class YieldInstruction { }

	/// <summary>A running coroutine: a stack of iterators stepped once a frame by EngineHost.</summary>
	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal float waituntil;
		internal object waitfor;
		internal int frame;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogWarning("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			return EngineHost.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo method = EngineHost.FindMethod(GetType(), methodName);
			return StartCoroutine((IEnumerator)method.Invoke(this, null));
		}

		public void StopCoroutine(IEnumerator routine) { EngineHost.StopCoroutines(this, routine); }
		public void StopAllCoroutines() { EngineHost.StopCoroutines(this, null); }
	}

	public class ScriptableObject : Object
	{
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool selfactive = true;
		internal bool keep;
		internal bool asset;
		Transform tr;

		public GameObject(string name)
		{
			this.name = name;
			tag = "Untagged";
			tr = AddComponent<Transform>();
			EngineHost.Register(this);
		}

		public string tag { get; set; }
		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		public bool activeSelf { get { return selfactive; } }

		public bool activeInHierarchy
		{
			get
			{
				if (!selfactive || destroyed) return false;
				Transform p = tr == null ? null : tr.parent;
				return p == null ? !asset : p.gameObject.activeInHierarchy;
			}
		}

		internal GameObject Root { get { return tr == null || tr.parent == null ? this : tr.parent.gameObject.Root; } }

		internal IEnumerable<GameObject> Subtree()
		{
			yield return this;
			foreach (Transform child in tr.children.ToList())
			{
				foreach (GameObject go in child.gameObject.Subtree()) yield return go;
			}
		}

		public void SetActive(bool value)
		{
			if (selfactive == value) return;
			bool was = activeInHierarchy;
			selfactive = value;
			EngineHost.ActiveChanged(this, was);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
			{
				if (c is T) return (T)c;
			}
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			EngineHost.InitSerialized(c);
			components.Add(c);
			if (activeInHierarchy && !EngineHost.Loading) EngineHost.Awake(c);
			return c;
		}

		/// <summary>Calls the named method on every script of the object (Unity's SendMessage).</summary>
		public void SendMessage(string methodName)
		{
			// A method no script declares is skipped silently, whereas Unity's SendMessage by
			// default logs an error that the message had no receiver.
			foreach (Component c in components.ToList()) EngineHost.Send(c, methodName);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// Any tag is accepted and gives null when no active object carries it, unlike Unity,
			// which throws for a tag not defined in the project.
			return EngineHost.SceneObjects().FirstOrDefault(go => go.activeInHierarchy && go.tag == tag);
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform>();
		Transform parenttr;

		public Transform()
		{
			localScale = Vector3.one;
		}

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; }
		public Quaternion localRotation { get; set; }

		public Quaternion rotation
		{
			// Parents are ignored: world and local rotation are the same value here, while Unity
			// composes the parents' rotations.
			get { return localRotation; }
			set { localRotation = value; }
		}

		public Vector3 lossyScale
		{
			get { return parenttr == null ? localScale : Vector3.Scale(parenttr.lossyScale, localScale); }
		}

		public Vector3 position
		{
			// World position applies only the parents' positions and scales, not their rotations,
			// unlike Unity. Example: a parent at (1,0,0) with lossyScale (2,2,1) and a child at
			// local (1,1,0) give (3,2,0).
			get { return parenttr == null ? localPosition : parenttr.position + Vector3.Scale(parenttr.lossyScale, localPosition); }
			// Setting it inverts that sum; where the parent's scale is zero on an axis, the local
			// value on that axis becomes 0 rather than a division by zero.
			set { localPosition = parenttr == null ? value : Vector3.Unscale(value - parenttr.position, parenttr.lossyScale); }
		}

		public Transform parent
		{
			get { return parenttr; }
			set
			{
				bool was = gameObject.activeInHierarchy;
				if (parenttr != null) parenttr.children.Remove(this);
				parenttr = value;
				if (value != null) value.children.Add(this);
				EngineHost.ActiveChanged(gameObject, was);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; }
		public int sortingOrder { get; set; }
		/// <summary>
		/// A plain Renderer's bounds are a point at the object's position with no size, unlike
		/// Unity, where they enclose what the renderer draws.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		public Renderer()
		{
			enabled = true;
		}
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; }

		public SpriteRenderer()
		{
			color = Color.white;
		}

		/// <summary>The sprite's rectangle in world units around the object's position.</summary>
		public override Bounds bounds
		{
			get
			{
				if (sprite == null) return base.bounds;
				// Sprite.Create drops the pivot, so the box is always centred on the object's
				// position, unlike Unity, where the pivot shifts it. Example: a 64 by 32 rect at
				// 32 pixels per unit and scale 1 gives a 2 by 1 box.
				Vector3 size = new Vector3(sprite.rect.width / sprite.pixelsPerUnit, sprite.rect.height / sprite.pixelsPerUnit, 0f);
				return new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale));
			}
		}
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public float pixelsPerUnit { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsToUnits)
		{
			return new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsToUnits, name = texture != null ? texture.name : "" };
		}
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
		public FilterMode filterMode { get; set; }
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>Uploads the texture to the graphics device, which there is none of here.</summary>
		public void Apply() { }
	}

	public enum FilterMode
	{
		Point = 0,
		Bilinear = 1,
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float left, float top, float width, float height)
		{
			x = left;
			y = top;
			this.width = width;
			this.height = height;
		}
	}

	public sealed class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			// Any camera on an active object counts, the first in creation order, enabled or not
			// and whatever its tag; Unity's Camera.main is the first enabled camera tagged
			// MainCamera.
			get { return Object.FindObjectOfType<Camera>(); }
		}

		/// <summary>Orthographic camera: the screen's height spans twice orthographicSize world units.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unit = orthographicSize * 2f / Screen.height;
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (position.x - Screen.width / 2f) * unit, centre.y + (position.y - Screen.height / 2f) * unit, centre.z + position.z);
		}
	}

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public sealed class AnimationClip : Object
	{
		internal List<AnimationEvent> events = new List<AnimationEvent>();
		public float length { get; set; }
		public void AddEvent(AnimationEvent evt) { events.Add(evt); }
	}

	/// <summary>
	/// Not Unity's: what Animation and Animator share here. Plays one clip (or state) at a time over its length;
	/// its events are sent to the object as the time passes them.
	/// </summary>
	public abstract class AnimationPlayer : Behaviour
	{
		List<KeyValuePair<string, AnimationClip>> clips = new List<KeyValuePair<string, AnimationClip>>();
		AnimationClip playing;
		float playtime;
		int nextevent;

		public AnimationClip clip { get; set; }
		public bool isPlaying { get { return playing != null; } }

		public void AddClip(AnimationClip clip, string newName)
		{
			clip.name = newName;
			clips.Add(new KeyValuePair<string, AnimationClip>(newName, clip));
			if (this.clip == null) this.clip = clip;
		}

		public bool Play(string animation)
		{
			AnimationClip found = clips.FirstOrDefault(c => c.Key == animation).Value;
			if (found == null) return false;
			playing = found;
			playtime = 0f;
			nextevent = 0;
			return true;
		}

		public void Stop() { playing = null; }

		void Update()
		{
			if (playing == null) return;
			AnimationClip now = playing;
			playtime += Time.deltaTime;
			List<AnimationEvent> events = now.events.OrderBy(e => e.time).ToList();
			while (nextevent < events.Count && events[nextevent].time <= playtime + 0.0001f && playing == now)
			{
				gameObject.SendMessage(events[nextevent++].functionName);
			}
			if (playing == now && playtime >= now.length) playing = null;
		}
	}

	public sealed class Animation : AnimationPlayer
	{
		public bool Play()
		{
			return clip != null && Play(clip.name);
		}
	}

	/// <summary>Its states are clips the scene gives it (AddClip), played by name.</summary>
	public sealed class Animator : AnimationPlayer
	{
		public new void Play(string stateName) { base.Play(stateName); }
	}

	/// <summary>Plays for its duration from the moment its object becomes active.</summary>
	public sealed class ParticleSystem : Component
	{
		public float duration = 1f;
		float started = float.NegativeInfinity;

		public bool isPlaying { get { return gameObject.activeInHierarchy && Time.time < started + duration; } }

		void OnEnable() { started = Time.time; }
	}

	public class Collider2D : Behaviour
	{
		/// <summary>Empty while the collider is disabled or its object inactive, as in Unity.</summary>
		public Bounds bounds
		{
			get
			{
				if (!enabled || !gameObject.activeInHierarchy) return new Bounds(Vector3.zero, Vector3.zero);
				return new Bounds(transform.position + (Vector3)Offset, Vector3.Scale(Size, transform.lossyScale));
			}
		}

		internal virtual Vector2 Size { get { return Vector2.one; } }
		internal virtual Vector2 Offset { get { return Vector2.zero; } }
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public Vector2 center;
		internal override Vector2 Size { get { return size; } }
		internal override Vector2 Offset { get { return center; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		public bool Contains(Vector3 point)
		{
			return point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y && point.z >= min.z && point.z <= max.z;
		}
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity { get { return new Quaternion(); } }
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
	}

	public struct LayerMask
	{
		static List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		public int value { get; set; }

		public static implicit operator LayerMask(int mask) { return new LayerMask { value = mask }; }

		/// <summary>The project's layers: Unity's built-in ones, then each project layer as it is first named.</summary>
		public static int NameToLayer(string layerName)
		{
			// An unknown name is added as a new layer and its index returned, unlike Unity, which
			// returns -1 for a name it has no layer for. Example: the first new name gets 8, after
			// the eight built-in entries.
			if (!names.Contains(layerName)) names.Add(layerName);
			return names.IndexOf(layerName);
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
		public static Vector2 one { get { return new Vector2(1f, 1f); } }
		public static Vector2 up { get { return new Vector2(0f, 1f); } }
		public static Vector2 Lerp(Vector2 from, Vector2 to, float t) { return (Vector2)Vector3.Lerp(from, to, t); }
		public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}


		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		internal static Vector3 Unscale(Vector3 a, Vector3 b) { return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z); }
		public static Vector3 Lerp(Vector3 from, Vector3 to, float t) { t = Mathf.Clamp01(t); return from + (to - from) * t; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).x * (a - b).x + (a - b).y * (a - b).y + (a - b).z * (a - b).z < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
		public static Color cyan { get { return new Color(0f, 1f, 1f, 1f); } }
		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
		public static Color operator /(Color a, float b) { return new Color(a.r / b, a.g / b, a.b / b, a.a / b); }
		public static bool operator ==(Color lhs, Color rhs)
		{
			return Math.Abs(lhs.r - rhs.r) < 1e-5f && Math.Abs(lhs.g - rhs.g) < 1e-5f && Math.Abs(lhs.b - rhs.b) < 1e-5f && Math.Abs(lhs.a - rhs.a) < 1e-5f;
		}
		public static bool operator !=(Color lhs, Color rhs) { return !(lhs == rhs); }
		public override bool Equals(object other) { return other is Color && this == (Color)other; }
		public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() << 2 ^ b.GetHashCode() >> 2 ^ a.GetHashCode() >> 1; }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("[Warning] " + message); }
		public static void LogError(object message) { Console.WriteLine("[Error] " + message); }
	}

	public sealed class Application
	{
		public static string loadedLevelName { get; internal set; }

		/// <summary>Ends the scene at the start of the next frame and has the host build the named one.</summary>
		public static void LoadLevel(string name)
		{
			Debug.Log("[Scene] " + name);
			EngineHost.PendingLevel = name;
		}

		/// <summary>
		/// Only logs the address; nothing is opened, unlike Unity, which hands it to the system.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("[URL] " + url); }
	}

	/// <summary>Kept in memory for the life of the process.</summary>
	public sealed class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object>();

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
	}

	public sealed class Screen
	{
		public static int width { get { return EngineHost.ScreenWidth; } }
		public static int height { get { return EngineHost.ScreenHeight; } }
	}

	public sealed class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get { return EngineHost.FrameTime; } }
		public static float timeSinceLevelLoad { get { return time - EngineHost.LevelStart; } }
	}

	public struct Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		public static float Lerp(float from, float to, float t) { return from + (to - from) * Clamp01(t); }
		public static float Clamp01(float value) { return value < 0f ? 0f : value > 1f ? 1f : value; }
		public static int Max(int a, int b) { return Math.Max(a, b); }
	}

	public sealed class Random
	{
		static System.Random random = new System.Random();

		/// <summary>A float between min and max, both included.</summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
		/// <summary>An int from min up to max, max excluded.</summary>
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
	}

	public sealed class Input
	{
		public static Touch[] touches { get { return EngineHost.Touches.ToArray(); } }
		public static Touch GetTouch(int index) { return EngineHost.Touches[index]; }
		public static Vector3 acceleration { get { return EngineHost.Acceleration; } }
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
	}

	public sealed class Physics2D
	{
		/// <summary>Enabled colliders of active objects whose box holds the point, nearest the camera (lowest z) first, then the latest made.</summary>
		static IEnumerable<Collider2D> Colliders()
		{
			return EngineHost.SceneObjects().Where(go => go.activeInHierarchy)
				.SelectMany(go => go.components.OfType<Collider2D>()).Where(c => c.enabled)
				.Reverse().OrderBy(c => c.transform.position.z);
		}

		public static Collider2D OverlapPoint(Vector2 point)
		{
			return Colliders().FirstOrDefault(c => Contains2D(c.bounds, point));
		}

		/// <summary>The first collider a ray from the origin meets along the direction (boxes holding the origin first).</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
		{
			Collider2D best = null;
			float bestdistance = distance;
			foreach (Collider2D c in Colliders())
			{
				float d = Entry(c.bounds, origin, direction, bestdistance);
				if (d >= 0f && (best == null || d < bestdistance)) { best = c; bestdistance = d; }
			}
			return new RaycastHit2D { collider = best };
		}

		static bool Contains2D(Bounds b, Vector2 p)
		{
			return p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y;
		}

		/// <summary>The distance at which the ray enters the box (slab test), or -1 when it misses within the distance.</summary>
		static float Entry(Bounds b, Vector2 origin, Vector2 direction, float distance)
		{
			float near = 0f, far = distance;
			float[] o = { origin.x, origin.y }, d = { direction.x, direction.y }, min = { b.min.x, b.min.y }, max = { b.max.x, b.max.y };
			for (int i = 0; i < 2; i++)
			{
				if (d[i] == 0f)
				{
					if (o[i] < min[i] || o[i] > max[i]) return -1f;
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) return -1f;
			}
			return near;
		}
	}

	/// <summary>A real HTTP POST; a relative URL is resolved against EngineHost.BaseUrl.</summary>
	public sealed class WWW : IDisposable
	{
		static HttpClient client = new HttpClient();
		Task<string> request;

		public WWW(string url, WWWForm form)
		{
			Uri uri = new Uri(new Uri(EngineHost.BaseUrl), url);
			request = Task.Run(async () =>
			{
				HttpResponseMessage response = await client.PostAsync(uri, new FormUrlEncodedContent(form.fields));
				response.EnsureSuccessStatusCode();
				return await response.Content.ReadAsStringAsync();
			});
		}

		public bool isDone { get { return request.IsCompleted; } }

		/// <summary>Whether it ended, waiting up to the given real time (frames here take none, in Unity a frame's worth).</summary>
		internal bool Wait(float seconds)
		{
			return ((IAsyncResult)request).AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(seconds));
		}

		public string error { get { return request.IsFaulted ? request.Exception.GetBaseException().Message : null; } }
		public string text { get { return request.IsCompletedSuccessfully ? request.Result : ""; } }
		/// <summary>
		/// Does nothing here, so a running request is not cancelled, unlike Unity, where disposing
		/// a WWW aborts its download.
		/// </summary>
		public void Dispose() { }
	}

	public sealed class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, int i) { fields.Add(new KeyValuePair<string, string>(fieldName, i.ToString())); }
	}

	public sealed class SerializeField : Attribute { }

	public sealed class HideInInspector : Attribute { }

	public abstract class PropertyAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public sealed class TextAreaAttribute : PropertyAttribute
	{
		public TextAreaAttribute(int minLines, int maxLines) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}

	public sealed class ContextMenu : Attribute
	{
		public ContextMenu(string name) { }
	}
}
