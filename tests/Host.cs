using System;
using UnityEngine;
using Xunit;

// The scripts keep singletons in statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from Engine.Reset(); the helpers build scene objects as a scene file holds them.
public abstract class Scene
{
	protected Scene() { Engine.Reset(); }

	protected static GameObject Make(string name, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		return go;
	}

	// Fields are set before Awake, as a loaded scene has them.
	protected static T Load<T>(GameObject go, Action<T> set) where T : Component
	{
		go.active = false;
		T c = (T)go.AddComponent(typeof(T));
		set(c);
		go.active = true;
		return c;
	}

	protected static Camera MainCamera(Vector3 position)
	{
		GameObject go = new GameObject("camera", typeof(Camera));
		go.tag = "MainCamera";
		go.transform.position = position;
		return go.camera;
	}

	protected static T Add<T>(GameObject go) where T : Component { return (T)go.AddComponent(typeof(T)); }
	protected static T Get<T>(GameObject go) where T : Component { return (T)go.GetComponent(typeof(T)); }

	protected static void Run(float seconds)
	{
		for (float t = 0; t < seconds - 1e-4f; t += 0.02f) Engine.Frame(0.02f);
	}

	protected static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", got " + actual);
	}
}
