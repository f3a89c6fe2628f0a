// Stand-in for the Unity 4 engine's player loop (UnityEngine): the part of the engine that owns the
// scene's objects, sends their messages (Awake, OnEnable, Start, Update, OnDisable, OnDestroy), steps
// coroutines once a frame, loads scenes through a builder the host registers, and serves Resources.
// The host program (Player) drives it frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class EngineHost
	{
		static List<GameObject> objects = new List<GameObject>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static Dictionary<string, ScriptableObject> assets = new Dictionary<string, ScriptableObject>();
		static Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		/// <summary>Builds the named scene's objects (Unity scenes are not here: the host makes them in code).</summary>
		public static Action<string> SceneBuilder;
		/// <summary>Prefabs that Resources.Load serves by path.</summary>
		public static Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
		/// <summary>Where relative WWW addresses point.</summary>
		public static string BaseUrl = "http://localhost:8080/";
		public static string ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static float FrameTime = 1f / 30f;
		public static int ScreenWidth = 640;
		public static int ScreenHeight = 1136;
		public static List<Touch> Touches = new List<Touch>();
		public static Vector3 Acceleration = new Vector3(0f, -1f, 0f);
		public static int FrameCount { get; private set; }
		public static string PendingLevel;
		internal static float LevelStart;
		internal static bool Loading;

		internal static void Register(GameObject go) { objects.Add(go); }

		/// <summary>Objects of the running scene (not prefabs), in creation order.</summary>
		public static IEnumerable<GameObject> SceneObjects()
		{
			return objects.Where(go => !go.destroyed && !go.Root.asset).ToList();
		}

		/// <summary>A GameObject kept out of the scene, to be cloned (a prefab).</summary>
		public static GameObject NewPrefab(string name)
		{
			GameObject go = new GameObject(name);
			go.asset = true;
			return go;
		}

		/// <summary>Ends the scene (OnDestroy on every object not kept), then builds and wakes the named one.</summary>
		public static void LoadLevel(string name)
		{
			PendingLevel = null;
			foreach (GameObject go in objects.ToList())
			{
				GameObject root = go.Root;
				if (root.keep || (root.asset && Prefabs.ContainsValue(root))) continue;
				foreach (Component c in go.components.ToList())
				{
					if (c.awoken) Send(c, "OnDestroy");
					c.destroyed = true;
				}
				go.destroyed = true;
			}
			objects.RemoveAll(go => go.destroyed);
			coroutines.RemoveAll(co => co.owner.destroyed);
			LevelStart = Time.time;
			Application.loadedLevelName = name;
			Loading = true;
			try
			{
				SceneBuilder(name);
			}
			finally
			{
				Loading = false;
			}
			foreach (GameObject go in objects.ToList())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToList()) Awake(c);
			}
		}

		/// <summary>One frame: a pending scene load, Start, Update, then the coroutines.</summary>
		public static void Frame()
		{
			if (PendingLevel != null) LoadLevel(PendingLevel);
			FrameCount++;
			// Time advances by the fixed FrameTime each frame (1/30 s by default), however long
			// the frame really took, unlike Unity, where Time.time follows elapsed real time.
			Time.time += FrameTime;
			List<Behaviour> live = SceneObjects().Where(go => go.activeInHierarchy)
				.SelectMany(go => go.components.OfType<Behaviour>()).ToList();
			foreach (Behaviour b in live)
			{
				if (b.started || !b.enabled || !b.awoken || !b.gameObject.activeInHierarchy) continue;
				b.started = true;
				MethodInfo start = FindMethod(b.GetType(), "Start");
				if (start == null) continue;
				object result = Invoke(b, start, null);
				if (result is IEnumerator && b is MonoBehaviour) ((MonoBehaviour)b).StartCoroutine((IEnumerator)result);
			}
			foreach (Behaviour b in live)
			{
				if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "Update");
			}
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.done || co.frame == FrameCount) continue;
				if (Time.time + 0.0001f < co.waituntil) continue;
				Coroutine inner = co.waitfor as Coroutine;
				if (inner != null && !inner.done) continue;
				WWW www = co.waitfor as WWW;
				if (www != null && !www.Wait(FrameTime)) continue;
				Step(co);
			}
			coroutines.RemoveAll(co => co.done);
		}

		/// <summary>Back to an empty world: no objects, prefs or time; the prefabs (assets) stay.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				if (Prefabs.ContainsValue(go.Root)) continue;
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.RemoveAll(go => go.destroyed);
			coroutines.Clear();
			assets.Clear();
			PlayerPrefs.values.Clear();
			Touches.Clear();
			Acceleration = new Vector3(0f, -1f, 0f);
			PendingLevel = null;
			Time.time = 0f;
			LevelStart = 0f;
			Application.loadedLevelName = null;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine, frame = FrameCount };
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine co in coroutines)
			{
				if (co.owner == owner && (routine == null || co.routine == routine)) co.done = true;
			}
		}

		/// <summary>Runs the coroutine to its next yield and records what it waits for.</summary>
		static void Step(Coroutine co)
		{
			co.waitfor = null;
			co.waituntil = 0f;
			co.frame = FrameCount;
			while (!co.done)
			{
				if (co.stack.Count == 0) { co.done = true; return; }
				IEnumerator top = co.stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogError(e.ToString());
					co.done = true;
					return;
				}
				if (co.done) return;
				if (!moved) { co.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				WaitForSeconds wait = y as WaitForSeconds;
				if (wait != null) co.waituntil = Time.time + wait.seconds;
				co.waitfor = y;
				return;
			}
		}

		/// <summary>Awake, then OnEnable, once, when the component is first on an active object.</summary>
		internal static void Awake(Component c)
		{
			if (c.awoken || c.destroyed) return;
			c.awoken = true;
			Send(c, "Awake");
			Behaviour b = c as Behaviour;
			if ((b == null || b.enabled) && !c.destroyed && c.gameObject.activeInHierarchy) Send(c, "OnEnable");
		}

		/// <summary>After an object's active state or parent changed: wakes or disables what became (in)active.</summary>
		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was == now || Loading || go.Root.asset) return;
			foreach (GameObject child in go.Subtree().ToList())
			{
				if (child != go && !child.selfactive) continue;
				foreach (Component c in child.components.ToList())
				{
					Behaviour b = c as Behaviour;
					if (now)
					{
						if (!c.awoken) Awake(c);
						else if (b == null || b.enabled) Send(c, "OnEnable");
					}
					else
					{
						if (c.awoken && (b == null || b.enabled)) Send(c, "OnDisable");
						if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, null);
					}
				}
			}
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			Dictionary<string, MethodInfo> found;
			if (!methods.TryGetValue(type, out found)) methods[type] = found = new Dictionary<string, MethodInfo>();
			MethodInfo method;
			if (found.TryGetValue(name, out method)) return method;
			for (Type t = type; t != null && method == null; t = t.BaseType)
			{
				method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == 0);
			}
			return found[name] = method;
		}

		/// <summary>Calls the message if the component's script declares it (as Unity does, by name).</summary>
		internal static object Send(Component c, string message)
		{
			MethodInfo method = FindMethod(c.GetType(), message);
			return method == null ? null : Invoke(c, method, null);
		}

		/// <summary>OnApplicationPause(bool) to every script of the scene.</summary>
		public static void Pause(bool paused)
		{
			foreach (Component c in SceneObjects().SelectMany(go => go.components).ToList())
			{
				MethodInfo method = c.GetType().GetMethod("OnApplicationPause", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(bool) }, null);
				if (method != null) Invoke(c, method, new object[] { paused });
			}
		}

		/// <summary>An exception in a script is logged and the frame goes on, as in Unity.</summary>
		static object Invoke(object target, MethodInfo method, object[] args)
		{
			try
			{
				return method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.ToString());
				return null;
			}
		}

		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsInitOnly && !f.IsLiteral && !f.Name.Contains("<") && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))) yield return f;
				}
			}
		}

		/// <summary>Unity's serialiser creates [Serializable] class, list and array fields that are still null.</summary>
		internal static void InitSerialized(object target, int depth = 0)
		{
			if (depth > 7) return;
			foreach (FieldInfo f in SerializedFields(target.GetType()))
			{
				if (f.GetValue(target) != null) continue;
				Type t = f.FieldType;
				object value = null;
				if (t.IsArray) value = Array.CreateInstance(t.GetElementType(), 0);
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(t);
				else if (t.IsClass && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
				{
					value = Activator.CreateInstance(t);
					InitSerialized(value, depth + 1);
				}
				if (value != null) f.SetValue(target, value);
			}
		}

		/// <summary>Copies a hierarchy with its components; references to objects inside it point at the copies.</summary>
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasloading = Loading;
			Loading = true;
			GameObject copy;
			try
			{
				copy = CloneTree(original, null, map);
				foreach (KeyValuePair<Object, Object> pair in map.ToList())
				{
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
				}
			}
			finally
			{
				Loading = wasloading;
			}
			if (!Loading)
			{
				foreach (GameObject go in copy.Subtree())
				{
					if (!go.activeInHierarchy) continue;
					foreach (Component c in go.components.ToList()) Awake(c);
				}
			}
			return copy;
		}

		static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
			go.tag = original.tag;
			go.layer = original.layer;
			go.selfactive = original.selfactive;
			map[original] = go;
			map[original.transform] = go.transform;
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localScale = original.transform.localScale;
			go.transform.localRotation = original.transform.localRotation;
			if (parent != null) go.transform.parent = parent;
			foreach (Component c in original.components)
			{
				if (c is Transform) continue;
				map[c] = go.AddComponent(c.GetType());
			}
			foreach (Transform child in original.transform.children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral) continue;
					// Every instance field of the script is copied, private and unserialised ones
					// too, unlike Unity's Instantiate, which copies only serialised fields and
					// leaves the rest at their defaults.
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object obj = value as Object;
			if (obj != null) return map.ContainsKey(obj) ? map[obj] : obj;
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			// Other values, [Serializable] class instances included, are shared with the original
			// by reference, while Unity's Instantiate gives the copy its own instances of them.
			return value;
		}

		/// <summary>Resources.Load: a host prefab, a TextAsset file, or a ScriptableObject made once from &lt;path&gt;.json.</summary>
		internal static T Load<T>(string path) where T : Object
		{
			// For GameObject or Object only prefabs registered in Prefabs are served, so a text
			// file or other asset is never returned for Object, unlike Unity, which loads any
			// asset at the path.
			if (typeof(T) == typeof(GameObject) || typeof(T) == typeof(Object))
			{
				GameObject prefab;
				return Prefabs.TryGetValue(path, out prefab) ? (T)(Object)prefab : null;
			}
			if (typeof(T) == typeof(TextAsset))
			{
				string dir = Path.Combine(ResourcesRoot, Path.GetDirectoryName(path));
				// The path's last part matches a file of any extension, the first one the
				// directory listing gives; a missing folder or file gives null, as Unity does for
				// a missing asset.
				string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
				return file == null ? null : (T)(Object)ReadText(file);
			}
			if (typeof(ScriptableObject).IsAssignableFrom(typeof(T)))
			{
				ScriptableObject cached;
				if (assets.TryGetValue(path, out cached)) return (T)(Object)cached;
				string json = Path.Combine(ResourcesRoot, path + ".json");
				if (!File.Exists(json)) return null;
				T made = (T)Activator.CreateInstance(typeof(T), true);
				made.name = Path.GetFileName(path);
				InitSerialized(made);
				Fill(made, File.ReadAllText(json));
				assets[path] = (ScriptableObject)(Object)made;
				MethodInfo enable = FindMethod(typeof(T), "OnEnable");
				if (enable != null) Invoke(made, enable, null);
				return made;
			}
			return null;
		}

		internal static T[] LoadAll<T>(string path) where T : Object
		{
			string dir = Path.Combine(ResourcesRoot, path);
			// Only TextAssets are listed; any other type gives an empty array here, unlike Unity,
			// which loads every asset of the type in the folder. Files come in ordinal name order,
			// so "B" comes before "a".
			if (typeof(T) != typeof(TextAsset) || !Directory.Exists(dir)) return new T[0];
			return Directory.GetFiles(dir).OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal)
				.Select(f => (T)(Object)ReadText(f)).ToArray();
		}

		static TextAsset ReadText(string file)
		{
			return new TextAsset { name = Path.GetFileNameWithoutExtension(file), text = File.ReadAllText(file) };
		}

		/// <summary>Sets the object's serialised fields from a JSON object keyed by field name.</summary>
		static void Fill(object target, string json)
		{
			JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				foreach (JsonProperty property in doc.RootElement.EnumerateObject())
				{
					FieldInfo f = SerializedFields(target.GetType()).FirstOrDefault(x => x.Name == property.Name);
					if (f != null) f.SetValue(target, property.Value.Deserialize(f.FieldType, options));
				}
			}
		}
	}

	public sealed class Resources
	{
		public static T Load<T>(string path) where T : Object { return EngineHost.Load<T>(path); }
		public static T[] LoadAll<T>(string path) where T : Object { return EngineHost.LoadAll<T>(path); }
	}
}
