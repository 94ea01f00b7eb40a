// Stand-in for the Unity engine (not Unity itself): GUI and gizmos, recorded, not drawn. Labels go
// to Engine.labels (a box as "[box]"), gizmos to Engine.gizmos.
using System.Globalization;

namespace UnityEngine
{
	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static int depth { get; set; }
		public static GUISkin skin { get; set; }
		/// <summary>
		/// Only the text is recorded; the position is ignored and nothing is drawn, unlike Unity.
		/// </summary>
		public static void Label(Rect position, string text) { Engine.labels.Add(text); }
	}

	public static class GUILayout
	{
		public static void Label(string text) { Engine.labels.Add(text); }
		public static void Label(GUIContent content) { Engine.labels.Add(content.text); }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static void BeginVertical(string style, params GUILayoutOption[] options) { Engine.labels.Add("[" + style + "]"); }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { Engine.labels.Add("[" + style.name + "]"); }
		public static void EndVertical() { }
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		/// <summary>
		/// The returned option holds no width, so layout widths have no effect here.
		/// </summary>
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
	}

	public sealed class GUILayoutOption { internal GUILayoutOption() { } }

	public class GUIStyle
	{
		public string name = "";
		public float fixedWidth;
	}

	public sealed class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle { name = "box" };
	}

	public class GUIContent
	{
		public string text;
		public GUIContent(string text) { this.text = text; }
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		static void Add(string shape, object a, object b) { Engine.gizmos.Add(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3}", shape, a, b, color)); }
		public static void DrawSphere(Vector3 center, float radius) { Add("sphere", center, radius); }
		public static void DrawLine(Vector3 from, Vector3 to) { Add("line", from, to); }
		public static void DrawCube(Vector3 center, Vector3 size) { Add("cube", center, size); }
	}
}
