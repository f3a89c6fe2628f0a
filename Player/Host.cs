using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// Does Unity's part for the game's scripts: builds the scene that is asked for, runs frames, and
	/// turns typed commands into the calls a scene's buttons and taps make. Each command returns what
	/// it printed: the log lines, then the labels whose text changed.
	/// </summary>
	public class Host
	{
		Dictionary<UILabel, string> labels = new Dictionary<UILabel, string>();

		/// <summary>Game time run after each command.</summary>
		public float Settle = 1f;

		public Host()
		{
			EngineHost.Reset();
			Session.AllDelete();
			EngineHost.SceneBuilder = Scenes.Build;
			EngineHost.BaseUrl = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? EngineHost.BaseUrl;
			if (!EngineHost.Prefabs.ContainsKey("BlueBird")) Scenes.RegisterPrefabs();
		}

		public string Start(string scene)
		{
			return Capture(() => { EngineHost.LoadLevel(scene); Frames(Settle); });
		}

		public string Run(string command)
		{
			return Capture(() => Execute(command));
		}

		void Execute(string command)
		{
			string[] words = command.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length < 2 && words[0] != "pause")
			{
				Console.WriteLine("[Error] usage: <object> <method> [args] | wait <s> | tilt <x> <y> <z> | touch <phase> <x> <y> | pause | load <scene>");
				return;
			}
			switch (words[0])
			{
				case "wait":
					Frames(Number(words[1]));
					return;
				case "tilt":
					EngineHost.Acceleration = new Vector3(Number(words[1]), Number(words[2]), Number(words[3]));
					break;
				case "load":
					Application.LoadLevel(words[1]);
					break;
				case "pause":
					EngineHost.Pause(true);
					Frames(Settle);
					EngineHost.Pause(false);
					break;
				case "touch":
					Touch(words[1], Number(words[2]), Number(words[3]));
					break;
				default:
					Call(words[0], words[1], words.Skip(2).ToArray());
					break;
			}
			Frames(Settle);
		}

		/// <summary>Runs frames for the game time; labels that changed are shown before a scene ends too.</summary>
		void Frames(float seconds)
		{
			for (float t = 0f; t < seconds; t += EngineHost.FrameTime)
			{
				if (EngineHost.PendingLevel != null) Console.Write(LabelChanges());
				EngineHost.Frame();
			}
		}

		/// <summary>One frame with a finger at the screen point in the given phase (began, moved, ended).</summary>
		void Touch(string phase, float x, float y)
		{
			TouchPhase touchphase = (TouchPhase)Enum.Parse(typeof(TouchPhase), phase, true);
			EngineHost.Touches.Add(new Touch { position = new Vector2(x, y), phase = touchphase });
			EngineHost.Frame();
			EngineHost.Touches.Clear();
		}

		static float Number(string text)
		{
			return float.Parse(text, CultureInfo.InvariantCulture);
		}

		/// <summary>The first active object of that name in the scene.</summary>
		public GameObject Find(string name)
		{
			return EngineHost.SceneObjects().FirstOrDefault(go => go.activeInHierarchy && go.name == name);
		}

		/// <summary>
		/// Calls a public method on a component of the named active object, as a wired button does: a tap, given to
		/// the first object of that name (and with that method) a finger reaches; typing into an input box goes to it
		/// as it is.
		/// </summary>
		public object Call(string objname, string method, params string[] args)
		{
			List<GameObject> named = EngineHost.SceneObjects().Where(x => x.activeInHierarchy && x.name == objname).ToList();
			if (named.Count == 0) throw new ArgumentException("no active object " + objname);
			named = named.Where(x => Handler(x, method, args.Length) != null).ToList();
			if (named.Count == 0) throw new ArgumentException(objname + " has no method " + method);
			GameObject go = named[0];
			if (!(method == "set_value" && go.GetComponent<UIInput>() != null))
			{
				go = named.FirstOrDefault(x => Unreachable(x) == null);
				if (go == null)
				{
					Console.WriteLine("[Tap] " + objname + Unreachable(named[0]));
					return null;
				}
			}
			Component c = Handler(go, method, args.Length);
			MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).First(x => Takes(x, method, args.Length));
			ParameterInfo[] ps = m.GetParameters();
			object[] values = ps.Select((p, i) => i < args.Length ? Argument(args[i], p.ParameterType) : p.DefaultValue).ToArray();
			object result = m.Invoke(c, values);
			if (result is IEnumerator && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine((IEnumerator)result);
			return result;
		}

		/// <summary>The object's first component with a public method of that name that takes that many arguments.</summary>
		static Component Handler(GameObject go, string method, int argc)
		{
			return go.GetComponents<Component>().FirstOrDefault(c => c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).Any(x => Takes(x, method, argc)));
		}

		static bool Takes(MethodInfo m, string method, int argc)
		{
			return m.Name == method && m.GetParameters().Length >= argc && m.GetParameters().Skip(argc).All(p => p.IsOptional);
		}

		/// <summary>
		/// Null when a finger reaches the object: its collider is on and is the nearest one under its point (its own
		/// or a child's), as Unity's raycast picks the collider in front; else why not.
		/// </summary>
		static string Unreachable(GameObject go)
		{
			Collider2D own = go.collider2D;
			if (own == null) return " takes no taps";
			if (!own.enabled) return " does not take taps now";
			Collider2D hit = Physics2D.OverlapPoint(own.bounds.center);
			Transform t = hit.transform;
			while (t != null && t != go.transform) t = t.parent;
			return t == null ? " is covered by " + hit.name : null;
		}

		object Argument(string text, Type type)
		{
			if (type == typeof(string)) return text;
			if (type == typeof(bool)) return bool.Parse(text);
			if (type == typeof(int)) return int.Parse(text, CultureInfo.InvariantCulture);
			if (type == typeof(float)) return Number(text);
			if (type.IsEnum) return Enum.Parse(type, text);
			// A drag's delta, written x,y (UIEventTrigger.OnDrag).
			if (type == typeof(Vector2)) return new Vector2(Number(text.Split(',')[0]), Number(text.Split(',')[1]));
			GameObject go = Find(text);
			if (go == null) throw new ArgumentException("no active object " + text);
			if (type == typeof(GameObject)) return go;
			return go.GetComponents<Component>().First(c => type.IsInstanceOfType(c));
		}

		/// <summary>Runs the action (a call the game's own code makes, where no button does) and returns what it printed.</summary>
		public string Capture(Action action)
		{
			TextWriter old = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			try
			{
				action();
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine("[Error] " + e.InnerException.Message);
			}
			catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("[Error] " + e.Message);
			}
			finally
			{
				Console.SetOut(old);
			}
			return output.ToString() + LabelChanges();
		}

		/// <summary>The text of each active label that changed since the last command.</summary>
		string LabelChanges()
		{
			StringWriter changes = new StringWriter();
			foreach (UILabel label in EngineHost.SceneObjects().Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<Component>().OfType<UILabel>()))
			{
				string text = label.text ?? "";
				string before;
				if (labels.TryGetValue(label, out before) && before == text) continue;
				labels[label] = text;
				if (text.Length > 0) changes.WriteLine("[Label] " + label.name + ": " + text.Replace("\n", " / "));
			}
			return changes.ToString();
		}
	}
}
