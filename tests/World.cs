using UnityEngine;
using Xunit;

// The stand-in is one world, as Unity's is: one test at a time, each from a fresh start.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class World {
	protected World() {
		// xUnit builds a new instance for each test, so every test starts from a reset engine.
		Engine.Reset();
	}

	protected static void Run(float seconds) {
		// The loop rounds up to whole fixed steps, and float sums can add one more frame.
		for (float t = 0f; t < seconds; t += Time.fixedDeltaTime) Engine.Frame();
	}

	// A new object, named and tagged name, holding a T.
	protected static T Make<T>(string name, GameObject parent = null, float x = 0f, float y = 0f) where T : Component, new() {
		GameObject go = new GameObject(name) { tag = name };
		go.transform.parent = parent?.transform;
		go.transform.localPosition = new Vector3(x, y);
		// This reuses a component the object already has instead of adding a second one.
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}
}
