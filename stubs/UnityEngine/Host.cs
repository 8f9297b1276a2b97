// Host side of the engine stand-in, not Unity's API: what the engine's host does for the game's
// scripts. The example and the tests use it to run frames, reset the world, set the folders,
// platform, language and screen, feed input, click GUI captions and UI items, and change focus.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Host
	{
		public static string DataPath, PersistentPath;
		public static RuntimePlatform Platform;
		public static SystemLanguage Language;
		public static bool DebugBuild, Echo = true, Quitted;
		/// <summary>Every logged line of the session, and the labels of the last frame's GUI.</summary>
		public static readonly List<string> Log = new List<string>(), Labels = new List<string>();
		/// <summary>Builds a level's scene content when it loads, as the engine would from the scene file.</summary>
		public static Action<string> LevelLoaded;

		/// <summary>Empties the world and puts every setting back to the desktop player's defaults.</summary>
		public static void Reset()
		{
			foreach (var g in World.objects)
			{
				g.destroyed = true;
				g.components.ForEach(c => c.destroyed = true);
			}
			World.objects.Clear();
			World.destroys.Clear();
			World.coroutines.Clear();
			World.pendingLevel = null;
			Time.time = 0;
			Time.timeScale = 1;
			Time.frameCount = 0;
			Input.EndFrame();
			Input.mousePosition = Vector3.zero;
			Log.Clear();
			LevelLoaded = null;
			Application.Reset();
			PlayerPrefs.Unload();
			PreviewLabs.PlayerPrefs.Unload();
			Resources.Reset();
			Physics.Reset();
			Defaults();
		}

		internal static void Defaults()
		{
			DataPath = Path.Combine(AppContext.BaseDirectory, "Data");
			PersistentPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "game-standin");
			Platform = RuntimePlatform.WindowsPlayer;
			Language = SystemLanguage.English;
			Quitted = false;
			SetScreen(1024, 768, false, 1920, 1080);
			AudioListener.volume = 1;
			AudioListener.pause = false;
			tk2dSystem.CurrentPlatform = string.Empty;
		}

		public static void Frame(float deltaTime = 1f / 60) => World.Frame(deltaTime);

		public static void Run(float seconds, float deltaTime = 1f / 60)
		{
			for (float t = 0; t < seconds - 1e-4f; t += deltaTime) Frame(deltaTime);
		}

		public static void SetScreen(int width, int height, bool fullScreen, int desktopWidth, int desktopHeight)
		{
			Screen.SetResolution(width, height, fullScreen);
			Screen.desktop = new Resolution(desktopWidth, desktopHeight);
		}

		/// <summary>Mouse button 0 goes down at a screen point in the next frame.</summary>
		public static void Press(Vector3 position)
		{
			Input.mousePosition = position;
			Input.buttonsDown.Add(0);
		}

		public static void Release(Vector3 position)
		{
			Input.mousePosition = position;
			Input.buttonsUp.Add(0);
		}

		public static void KeyUp(KeyCode key) => Input.keysUp.Add(key);
		public static void Touches(params Touch[] touches) => Input.touches = touches;
		public static void ClickCaption(string caption) => GUI.pendingClick = caption;
		public static void Focus(bool focus) => World.Broadcast("OnApplicationFocus", focus);

		/// <summary>Clicks a tk2d UI object: its item's OnClick, and a toggle button flips or is selected.</summary>
		public static void Click(GameObject target)
		{
			target.GetComponent<tk2dUIItem>()?.Click();
			target.GetComponent<tk2dUIToggleButton>()?.Click();
		}

		public static void Type(tk2dUITextInput input, string text) => input.Type(text);
		public static void Drag(tk2dUIScrollbar scrollbar, float value) => scrollbar.Value = value;
	}
}
