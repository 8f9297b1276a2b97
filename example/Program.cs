// The start. The engine is the host that calls the game's scripts; this does the host's part:
// it makes the boot object, a GameObject named "PluginManager" carrying setUp and PluginInit, and
// runs frames at 60 a second until PluginInit has loaded LogosPC, and a few frames more. The
// engine's log is printed as it goes, then the level and the objects in it.
using System;
using System.Linq;
using UnityEngine;

var boot = new GameObject("PluginManager");
boot.AddComponent<setUp>();
boot.AddComponent<PluginInit>();
for (int frame = 0; frame < 600 && Application.loadedLevelName != "LogosPC"; frame++) Host.Frame();
Host.Run(0.1f);
Console.WriteLine("Level: " + Application.loadedLevelName);
foreach (var go in ((GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject))).Where(g => g.transform.parent == null))
	Console.WriteLine("Object: " + go.name);
