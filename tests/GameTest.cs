using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty world with fresh preference folders.</summary>
public abstract class GameTest : IDisposable
{
	protected readonly string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest() => Restart();

	/// <summary>Empties the world as a new run of the game would, keeping the preference files.</summary>
	protected void Restart()
	{
		Host.Reset();
		Host.Echo = false;
		Host.PersistentPath = folder;
		TrialManager.userId = string.Empty;
		DiamondScript.count = 0;
	}

	public void Dispose()
	{
		Host.Reset();
		if (Directory.Exists(folder)) Directory.Delete(folder, true);
	}

	/// <summary>A scene object with its components added while inactive, so fields can be bound before Awake.</summary>
	protected static GameObject Make(string name, Vector3 position = default, params Type[] components)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		go.transform.position = position;
		foreach (var t in components) go.AddComponent(t);
		return go;
	}

	/// <summary>A template object, kept under an inactive holder so that only its copies live.</summary>
	protected static GameObject Prefab(string name, params Type[] components)
	{
		var holder = new GameObject("Prefabs");
		holder.SetActive(false);
		var go = new GameObject(name);
		go.transform.parent = holder.transform;
		foreach (var t in components) go.AddComponent(t);
		return go;
	}

	protected static GameObject BallPrefab()
	{
		var ball = Prefab("Ball", typeof(tk2dSprite), typeof(Rigidbody), typeof(SphereCollider), typeof(AudioSource), typeof(Ball));
		ball.tag = "Ball";
		ball.GetComponent<SphereCollider>().isTrigger = true;
		ball.GetComponent<SphereCollider>().radius = 16;
		return ball;
	}

	protected static GameObject Spawn(GameObject prefab, Vector3 at, Vector3 velocity)
	{
		var go = (GameObject)UnityEngine.Object.Instantiate(prefab, at, Quaternion.identity);
		go.rigidbody.velocity = velocity;
		return go;
	}

	protected static GameObject Child(GameObject parent, string name, Vector3 at, params Type[] components)
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.position = at;
		foreach (var t in components) go.AddComponent(t);
		return go;
	}

	protected static T Field<T>(object target, string name) =>
		(T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);

	protected static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual);
}
