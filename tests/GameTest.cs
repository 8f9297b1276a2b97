using System;
using System.IO;
using System.Linq;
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

	protected static T Field<T>(object target, string name) =>
		(T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);

	protected static bool Logged(string text) => Host.Log.Any(l => l.Contains(text));
}
