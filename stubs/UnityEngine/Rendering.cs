// Stand-in for the Unity engine (not Unity itself): cameras with a perspective projection, and
// rendering that is recorded, not drawn. Each drawn quad and each replacement-shader render is
// recorded in Engine.draws as "shader > target".
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags { SolidColor = 2 }
	public enum RenderTextureFormat { Depth = 1, ARGBHalf = 2, Default = 7 }
	public enum SkinQuality { Auto, Bone1, Bone2, Bone4 }
	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public Color backgroundColor;
		public CameraClearFlags clearFlags;
		public RenderTexture targetTexture;

		public float pixelWidth { get { return targetTexture ? targetTexture.width : Screen.width; } }
		public float pixelHeight { get { return targetTexture ? targetTexture.height : Screen.height; } }

		// The first enabled camera tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.Scene())
					if (go.tag == "MainCamera" && go.camera && go.camera.enabled) return go.camera;
				return null;
			}
		}

		float Tan { get { return (float)Math.Tan(fieldOfView * Math.PI / 360); } }

		// z is the depth in front of the camera, negative behind it.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float w = pixelWidth, h = pixelHeight;
			return new Vector3((l.x / (l.z * Tan * w / h) + 1) * w / 2, (l.y / (l.z * Tan) + 1) * h / 2, l.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float w = pixelWidth, h = pixelHeight;
			Vector3 d = new Vector3((position.x * 2 / w - 1) * Tan * w / h, (position.y * 2 / h - 1) * Tan, 1);
			return new Ray(transform.position, transform.rotation * d);
		}

		public void CopyFrom(Camera other)
		{
			fieldOfView = other.fieldOfView;
			backgroundColor = other.backgroundColor;
			clearFlags = other.clearFlags;
			targetTexture = other.targetTexture;
			transform.position = other.transform.position;
			transform.rotation = other.transform.rotation;
		}

		/// <summary>
		/// Only records the shader and target here; Unity renders the camera's view with the
		/// replacement shader.
		/// </summary>
		public void RenderWithShader(Shader shader, string replacementTag) { Engine.draws.Add(shader.name + " > " + Engine.Target(targetTexture)); }
	}

	public sealed class Shader : Object
	{
		static Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
		static Dictionary<string, object> globals = new Dictionary<string, object>();

		public static Shader Find(string name)
		{
			Shader s;
			if (!shaders.TryGetValue(name, out s)) shaders[name] = s = new Shader { name = name };
			return s;
		}

		public bool isSupported { get { return !Engine.unsupportedShaders.Contains(name); } }

		public static void SetGlobalTexture(string propertyName, Texture tex) { globals[propertyName] = tex; }
		public static void SetGlobalVector(string propertyName, Vector4 vec) { globals[propertyName] = vec; }
		public static void SetGlobalFloat(string propertyName, float value) { globals[propertyName] = value; }
		public static void SetGlobalColor(string propertyName, Color color) { globals[propertyName] = color; }
	}

	public class Material : Object
	{
		internal Dictionary<string, object> properties = new Dictionary<string, object>();
		internal Shader shader;

		public Material(Shader shader) { this.shader = shader; name = shader.name; }

		public Color color { get { object c; return properties.TryGetValue("_Color", out c) ? (Color)c : Color.white; } set { properties["_Color"] = value; } }
		/// <summary>
		/// Always 1 here; Unity returns the number of passes in the material's shader.
		/// </summary>
		public int passCount { get { return 1; } }

		public void SetColor(string propertyName, Color color) { properties[propertyName] = color; }
		public void SetVector(string propertyName, Vector4 vector) { properties[propertyName] = vector; }
		public void SetTexture(string propertyName, Texture texture) { properties[propertyName] = texture; }
		public void SetFloat(string propertyName, float value) { properties[propertyName] = value; }
		/// <summary>
		/// Only makes this the material that GL.End records, and always returns true; Unity
		/// activates the given shader pass for rendering.
		/// </summary>
		public bool SetPass(int pass) { GL.material = this; return true; }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; name = "Texture2D"; }
	}

	public class RenderTexture : Texture
	{
		internal static List<RenderTexture> pool = new List<RenderTexture>();
		internal int depth;
		internal RenderTextureFormat format;
		internal bool inUse;
		public bool isPowerOfTwo;
		public static RenderTexture active { get; set; }

		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; name = "RenderTexture"; }

		// Reuses a released temporary of the same kind, else makes a new one named "Temporary N".
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0, RenderTextureFormat format = RenderTextureFormat.Default)
		{
			RenderTexture rt = pool.Find(t => !t.inUse && t.width == width && t.height == height && t.depth == depthBuffer && t.format == format);
			if (rt == null)
			{
				rt = new RenderTexture(width, height, depthBuffer) { format = format, name = "Temporary " + (pool.Count + 1) };
				pool.Add(rt);
			}
			rt.inUse = true;
			return rt;
		}

		public static void ReleaseTemporary(RenderTexture temp) { temp.inUse = false; }
		/// <summary>
		/// Does nothing here; Unity frees the texture's hardware resources.
		/// </summary>
		public void Release() { }
		public void SetGlobalShaderProperty(string propertyName) { Shader.SetGlobalTexture(propertyName, this); }
		/// <summary>
		/// Always zero here; Unity can return a nonzero half-texel offset on some graphics
		/// platforms.
		/// </summary>
		public Vector2 GetTexelOffset() { return new Vector2(0, 0); }
	}

	public static class GL
	{
		public const int QUADS = 7;
		internal static Material material;

		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadOrtho() { }
		public static void Begin(int mode) { }
		public static void End() { Engine.draws.Add((material ? material.shader.name : "none") + " > " + Engine.Target(RenderTexture.active)); }
		public static void Vertex3(float x, float y, float z) { }
		public static void TexCoord2(float x, float y) { }
		public static void MultiTexCoord2(int unit, float x, float y) { }
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
	}

	public class Renderer : Component
	{
		Material instance;
		public bool enabled = true;
		public Material material
		{
			// With no material set, this makes a new "Diffuse" material; Unity instead returns an
			// instance copied from the renderer's shared material.
			get { return instance ? instance : instance = new Material(Shader.Find("Diffuse")); }
			set { instance = value; }
		}
	}

	public class MeshRenderer : Renderer { }
	public class LineRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
		public Transform[] bones = new Transform[0];
		public bool updateWhenOffscreen;
		public SkinQuality quality;
	}

	public struct BoneWeight { public int boneIndex0, boneIndex1, boneIndex2, boneIndex3; }

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0], normals = new Vector3[0];
		public Vector4[] tangents = new Vector4[0];
		public Vector2[] uv = new Vector2[0], uv2 = new Vector2[0];
		public int[] triangles = new int[0];
		public BoneWeight[] boneWeights = new BoneWeight[0];
		// As in Unity, the getter returns a copy: writing into it leaves the mesh unchanged.
		Matrix4x4[] poses = new Matrix4x4[0];
		public Matrix4x4[] bindposes { get { return (Matrix4x4[])poses.Clone(); } set { poses = (Matrix4x4[])value.Clone(); } }
	}

	public class TextMesh : Component { public string text = ""; }
	public class Terrain : Behaviour { }

	public static class QualitySettings
	{
		public static QualityLevel currentLevel { get; set; } = QualityLevel.Good;
	}

	public static class SystemInfo
	{
		public static bool supportsImageEffects { get { return Engine.supportsImageEffects; } }
		public static bool supportsRenderTextures { get { return Engine.supportsRenderTextures; } }
		public static bool supportsShadows { get { return Engine.supportsShadows; } }
		public static int graphicsMemorySize { get { return Engine.graphicsMemorySize; } }
		public static string graphicsDeviceVendor { get { return Engine.graphicsDeviceVendor; } }
		public static string graphicsDeviceName { get { return Engine.graphicsDeviceName; } }
		public static string graphicsDeviceVersion { get { return Engine.graphicsDeviceVersion; } }
		public static bool SupportsRenderTextureFormat(RenderTextureFormat format) { return !Engine.unsupportedFormats.Contains(format); }
	}
}
