// Stand-in for the Unity engine (not Unity itself): the host-driving class. Everything that a host
// does and Unity has no API for (running frames, pressing keys, setting the device, reading what was
// drawn) is here and only here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// Set by the host.
		public static List<string> levels = new List<string>();
		public static Vector3 mousePosition;
		public static int screenWidth = 800, screenHeight = 600;
		public static bool isEditor;
		public static bool supportsImageEffects = true, supportsRenderTextures = true, supportsShadows = true;
		public static int graphicsMemorySize = 256;
		public static string graphicsDeviceVendor = "Stand-in", graphicsDeviceName = "Stand-in GPU", graphicsDeviceVersion = "Stand-in 1.0";
		public static List<RenderTextureFormat> unsupportedFormats = new List<RenderTextureFormat>();
		public static List<string> unsupportedShaders = new List<string>();

		// Records: labels and draws of the last frame, gizmos of the last DrawGizmos, sounds and log since Reset.
		public static List<string> labels = new List<string>(), draws = new List<string>(), gizmos = new List<string>();
		public static List<string> sounds = new List<string>(), log = new List<string>();

		internal class Invocation { internal MonoBehaviour owner; internal string method; internal float next, rate; }
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static HashSet<string> pressed = new HashSet<string>(), released = new HashSet<string>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static int pendingLevel = -1;
		static int frameCount;
		static float fixedTime;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static void Press(string name) { held.Add(name); pressed.Add(name); }
		public static void Release(string name) { held.Remove(name); released.Add(name); }
		public static void SetAxis(string name, float value) { axes[name] = value; }

		// Keeps a host-built object and its children out of the scene, as a prefab asset is.
		public static void MakePrefab(GameObject prefab)
		{
			prefab.prefab = true;
			foreach (Transform child in prefab.transform.children) MakePrefab(child.gameObject);
		}

		public static void Frame(float deltaTime)
		{
			frameCount++;
			Destroys();
			labels.Clear();
			draws.Clear();
			down = pressed;
			up = released;
			pressed = new HashSet<string>();
			released = new HashSet<string>();
			Time.realtimeSinceStartup += deltaTime;
			float dt = deltaTime * Time.timeScale;

			foreach (MonoBehaviour mb in Behaviours())
				if (mb.awoken && !mb.started && mb.enabled)
				{
					mb.started = true;
					Send(mb, "Start", null);
				}

			Time.time += dt;
			fixedTime += dt;
			// Nothing here caps how many fixed steps one long frame runs, unlike Unity, which
			// limits catch-up with its maximum allowed timestep.
			while (fixedTime >= Time.fixedDeltaTime - 1e-5f)
			{
				fixedTime -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Broadcast("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}
			Time.deltaTime = dt;

			Broadcast("Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.owner && c.owner.gameObject.activeSelf && frameCount > c.frame && Ready(c)) Step(c);
			coroutines.RemoveAll(c => c.done || !c.owner || !c.owner.gameObject.activeSelf);
			foreach (Invocation i in invokes.ToArray())
				if (i.owner && Time.time >= i.next)
				{
					i.next += i.rate;
					Send(i.owner, i.method, null);
				}
			invokes.RemoveAll(i => !i.owner);
			Broadcast("LateUpdate");

			foreach (GameObject go in Scene())
			{
				Camera cam = go.camera;
				if (!cam || !cam.enabled) continue;
				Broadcast(go, "OnPreCull", null);
				Broadcast(go, "OnPreRender", null);
				Broadcast(go, "OnPostRender", null);
				foreach (MonoBehaviour mb in go.GetComponents(typeof(MonoBehaviour)))
				{
					MethodInfo render = Method(mb.GetType(), "OnRenderImage", 2);
					if (mb.enabled && render != null)
					{
						// The source given to OnRenderImage is a fresh temporary texture with
						// nothing rendered into it, whereas Unity passes the camera's rendered
						// image.
						RenderTexture source = RenderTexture.GetTemporary((int)cam.pixelWidth, (int)cam.pixelHeight, 24);
						try { render.Invoke(mb, new object[] { source, cam.targetTexture }); }
						catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
						RenderTexture.ReleaseTemporary(source);
					}
				}
			}
			Broadcast("OnGUI");

			Destroys();
			// Loading a level here only destroys the non-persistent root objects and sends
			// OnLevelWasLoaded; unlike Unity, no objects of the new level are created, so the host
			// has to build them.
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				foreach (GameObject go in objects.ToArray())
					if (!go.destroyed && (object)go.transform.parent == null && !go.persistent) DestroyNow(go);
				foreach (MonoBehaviour mb in Behaviours()) if (mb.awoken) Send(mb, "OnLevelWasLoaded", level);
			}
		}

		// Destroys what is due; those asked for between frames, as while a scene loads, go before Start.
		static void Destroys()
		{
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
				if (d.Value <= Time.time + 1e-4f)
				{
					destroys.Remove(d);
					DestroyNow(d.Key);
				}
		}

		// Calls OnDrawGizmos, as the editor's scene view would.
		public static void DrawGizmos()
		{
			gizmos.Clear();
			Broadcast("OnDrawGizmos");
		}

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				try { DestroyNow(go); } catch (Exception) { }
			objects.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear();
			pendingLevel = -1; frameCount = 0; fixedTime = 0;
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0; Time.timeScale = 1;
			held.Clear(); down.Clear(); up.Clear(); pressed.Clear(); released.Clear(); axes.Clear();
			mousePosition = Vector3.zero;
			labels.Clear(); draws.Clear(); gizmos.Clear(); sounds.Clear(); log.Clear();
			levels.Clear();
			PlayerPrefs.prefs.Clear();
			QualitySettings.currentLevel = QualityLevel.Good;
			screenWidth = 800; screenHeight = 600; isEditor = false;
			supportsImageEffects = supportsRenderTextures = supportsShadows = true;
			graphicsMemorySize = 256;
			unsupportedFormats.Clear(); unsupportedShaders.Clear();
			Physics.ignored.Clear(); Physics.touching.Clear();
			RenderTexture.pool.Clear(); RenderTexture.active = null;
			GUI.color = Color.white; GUI.skin = null; GUI.depth = 0; Gizmos.color = Color.white;
			Random.generator = new System.Random(1);
		}

		/// <summary>
		/// Only an object's own active flag is checked, not its parents'; in Unity an inactive
		/// parent also stops its children.
		/// </summary>
		internal static List<GameObject> Scene() { return objects.FindAll(go => go.activeSelf && !go.prefab && !go.destroyed); }

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in Scene())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour && !c.destroyed) list.Add((MonoBehaviour)c);
			return list;
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeSelf) Send(mb, message, null);
		}

		internal static void Broadcast(GameObject go, string message, object arg)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && ((MonoBehaviour)c).enabled && !c.destroyed) Send((MonoBehaviour)c, message, arg);
		}

		// Awake, then Main (UnityScript's code outside functions), then OnEnable.
		internal static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Defaults(mb, 0);
				Send(mb, "Awake", null);
				Send(mb, "Main", null);
			}
			if (mb.enabled && !mb.destroyed) Send(mb, "OnEnable", null);
		}

		static MethodInfo Method(Type type, string name, int parameters = 1)
		{
			string key = type.FullName + "." + name + parameters;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= parameters) { found = m; break; }
			return methods[key] = found;
		}

		// Sends a message by name, with or without its parameter; an exception is logged, as Unity does.
		internal static bool Send(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = Method(mb.GetType(), name);
			if (m == null) return false;
			try
			{
				object result = m.Invoke(mb, m.GetParameters().Length == 1 ? new object[] { arg } : null);
				if (result is IEnumerator) mb.StartCoroutine((IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}

		internal static void Step(Coroutine c)
		{
			c.frame = frameCount;
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e)
			{
				c.done = true;
				Debug.LogError(e);
				return;
			}
			c.wait = c.routine.Current;
			if (c.wait is WaitForSeconds) c.until = Time.time + ((WaitForSeconds)c.wait).seconds;
		}

		static bool Ready(Coroutine c)
		{
			if (c.wait is WaitForSeconds) return Time.time >= c.until - 1e-4f;
			if (c.wait is WWW) return ((WWW)c.wait).isDone;
			if (c.wait is Coroutine) return ((Coroutine)c.wait).done;
			// Any other yielded value resumes on a later frame after Update, whereas Unity resumes
			// WaitForEndOfFrame after rendering and WaitForFixedUpdate after the fixed step.
			return true;
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			GameObject go = obj as GameObject;
			Component component = obj as Component;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) Kill(c);
				go.destroyed = true;
				go.transform.parent = null;
				objects.Remove(go);
			}
			else if (component != null && !(component is Transform))
			{
				Kill(component);
				component.gameObject.components.Remove(component);
			}
			else if (component == null) obj.destroyed = true;
		}

		static void Kill(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.awoken && c.gameObject.activeSelf && !c.gameObject.prefab)
			{
				if (mb.enabled) Send(mb, "OnDisable", null);
				Send(mb, "OnDestroy", null);
			}
			c.destroyed = true;
		}

		// What Unity would serialize: public fields, not static, readonly or [NonSerialized].
		internal static List<FieldInfo> SerializedFields(Type type)
		{
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsNotSerialized) list.Add(f);
			return list;
		}

		static bool Serializable(Type t)
		{
			return t.IsClass && t.IsSerializable && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null
				&& (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		// A null string, array or [Serializable] class field gets "", an empty array or a new instance,
		// recursively, as a component loaded from a scene has it.
		static void Defaults(object o, int depth)
		{
			if (depth > 8) return;
			foreach (FieldInfo f in SerializedFields(o.GetType()))
			{
				Type ft = f.FieldType;
				object v = f.GetValue(o);
				if (v == null)
				{
					if (ft == typeof(string)) v = "";
					else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
					else if (Serializable(ft)) v = Activator.CreateInstance(ft);
					else continue;
					f.SetValue(o, v);
				}
				if (Serializable(ft)) Defaults(v, depth + 1);
				else if (ft.IsArray && Serializable(ft.GetElementType()))
					foreach (object e in (Array)v) if (e != null) Defaults(e, depth + 1);
			}
		}

		internal static string Target(RenderTexture rt) { return rt ? rt.name : "screen"; }

		internal static void Write(string kind, object message)
		{
			string line = kind + ": " + message;
			log.Add(line);
			Console.WriteLine(line);
		}
	}
}
