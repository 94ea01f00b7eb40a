// Stand-in for the Unity engine (not Unity itself): time, input, screen, application, log, prefs,
// audio, curves and WWW. Input, screen and device values come from the host through Engine.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// Always 0.02 here and cannot be set; in Unity fixedDeltaTime defaults to 0.02 but can be
		/// set.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1;
		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class Input
	{
		public static Vector3 mousePosition { get { return Engine.mousePosition; } }
		public static bool anyKeyDown { get { return Engine.down.Count > 0; } }
		public static bool GetKeyDown(string name) { return Engine.down.Contains(name); }
		public static bool GetButton(string buttonName) { return Engine.held.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return Engine.down.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return Engine.up.Contains(buttonName); }
		public static bool GetMouseButtonDown(int button) { return Engine.down.Contains("mouse " + button); }
		public static float GetAxis(string axisName) { float v; return Engine.axes.TryGetValue(axisName, out v) ? v : 0; }
		/// <summary>
		/// Returns the same value as GetAxis here; Unity's raw value skips the smoothing that
		/// GetAxis applies.
		/// </summary>
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
	}

	public static class Screen
	{
		public static int width { get { return Engine.screenWidth; } }
		public static int height { get { return Engine.screenHeight; } }
	}

	// Levels are the host's list in Engine.levels, as build settings are.
	public static class Application
	{
		public static bool isEditor { get { return Engine.isEditor; } }
		/// <summary>
		/// Always true here; in Unity this is false in the editor outside play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }

		public static void LoadLevel(int index)
		{
			if (index >= 0 && index < Engine.levels.Count) Engine.pendingLevel = index;
			else Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
		}
		public static void LoadLevel(string name)
		{
			if (Engine.levels.Contains(name)) Engine.pendingLevel = Engine.levels.IndexOf(name);
			else Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
		}
		public static bool CanStreamedLevelBeLoaded(int levelIndex) { return levelIndex >= 0 && levelIndex < Engine.levels.Count; }
		public static bool CanStreamedLevelBeLoaded(string levelName) { return Engine.levels.Contains(levelName); }
		public static float GetStreamProgressForLevel(int levelIndex) { return CanStreamedLevelBeLoaded(levelIndex) ? 1 : 0; }
		public static float GetStreamProgressForLevel(string levelName) { return CanStreamedLevelBeLoaded(levelName) ? 1 : 0; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Write("Log", message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Engine.Write("Warning", message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Engine.Write("Error", message); }
		public static void LogError(object message, Object context) { LogError(message); }
		/// <summary>
		/// Both do nothing here; Unity draws the line or ray in the scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> prefs = new Dictionary<string, string>();
		/// <summary>
		/// Values live only in this in-memory dictionary; Unity's PlayerPrefs keep them on disk
		/// between runs.
		/// </summary>
		public static string GetString(string key, string defaultValue) { string v; return prefs.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetString(string key, string value) { prefs[key] = value; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			// Plays nothing and only records the clip name, position and volume; Unity creates a
			// temporary audio source that plays the clip.
			Engine.sounds.Add(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1} {2}", clip.name, position, volume));
		}
	}

	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	// Evaluates linearly between keys and holds the end values outside them.
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public int length { get { return keys.Length; } }
		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
		}
		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys[i].time)
					return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
			return keys[keys.Length - 1].value;
		}
	}

	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	// Real HTTP: a GET, or a POST of the form's fields.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task request;
		public string error { get; private set; }
		public string text { get; private set; } = "";
		public bool isDone { get { return request.IsCompleted; } }

		public WWW(string url, WWWForm form) { request = Fetch(url, form); }

		async Task Fetch(string url, WWWForm form)
		{
			try
			{
				HttpResponseMessage response = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				text = await response.Content.ReadAsStringAsync();
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}
	}
}
