// Stand-in for the Unity engine's services: Application, Time, Input, Screen, Debug, PlayerPrefs,
// cameras, renderers, textures, audio and the immediate-mode GUI. It keeps the state the scripts
// read and write; it renders nothing and plays no sound.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }
	public enum SystemLanguage { English, French, German, Italian, Russian, Spanish, Portuguese, Japanese, Chinese, Korean, Unknown }
	public enum LogType { Error, Log, Exception }
	public enum KeyCode { Space, Escape }
	public enum TouchPhase { Began, Moved, Ended, Canceled }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		internal static LogCallback logCallback;
		static readonly List<string> levels = new List<string>();

		public static string dataPath => Host.DataPath;
		public static RuntimePlatform platform => Host.Platform;
		public static SystemLanguage systemLanguage => Host.Language;
		public static int loadedLevel { get; private set; }
		public static string loadedLevelName { get; private set; } = string.Empty;
		public static int targetFrameRate { get; set; }

		/// <summary>Names get build indices in the order they are first loaded.</summary>
		public static void LoadLevel(string name) => World.pendingLevel = name;
		public static void LoadLevel(int index)
		{
			if (index >= 0 && index < levels.Count) LoadLevel(levels[index]);
			else Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
		}

		internal static void SetLevel(string name)
		{
			if (!levels.Contains(name)) levels.Add(name);
			loadedLevel = levels.IndexOf(name);
			loadedLevelName = name;
		}

		internal static void Reset()
		{
			loadedLevel = 0;
			loadedLevelName = string.Empty;
			logCallback = null;
		}

		/// <summary>
		/// Only raises the host's flag and logs it; the frames keep running here, while Unity's
		/// player shuts down.
		/// </summary>
		public static void Quit()
		{
			Host.Quitted = true;
			Debug.Log("Application.Quit");
		}

		/// <summary>
		/// Only logs the address; no browser opens here, unlike Unity's OpenURL.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
		public static void RegisterLogCallback(LogCallback handler) => logCallback = handler;
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1;
		/// <summary>
		/// Fixed at 0.02 and read-only here, while Unity lets scripts set the fixed step.
		/// </summary>
		public static float fixedDeltaTime => 0.02f;
		public static int frameCount { get; internal set; }
	}

	public struct Touch
	{
		/// <summary>Made by the host for the frame it delivers the touch in.</summary>
		public Touch(int fingerId, Vector2 position, TouchPhase phase, Vector2 deltaPosition = default)
		{
			this.fingerId = fingerId;
			this.position = position;
			this.phase = phase;
			this.deltaPosition = deltaPosition;
		}
		public int fingerId { get; }
		public Vector2 position { get; }
		public Vector2 deltaPosition { get; }
		public TouchPhase phase { get; }
	}

	public static class Input
	{
		internal static readonly HashSet<int> buttonsDown = new HashSet<int>(), buttonsUp = new HashSet<int>();
		internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }
		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static int touchCount => touches.Length;
		public static bool GetMouseButtonDown(int button) => buttonsDown.Contains(button);
		public static bool GetMouseButtonUp(int button) => buttonsUp.Contains(button);
		public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
		/// <summary>
		/// Only "Jump" is known, and it is read from the Space key's release; any other name gives
		/// false here, while Unity looks buttons up in its Input Manager.
		/// </summary>
		public static bool GetButtonUp(string buttonName) => buttonName == "Jump" && keysUp.Contains(KeyCode.Space);

		internal static void EndFrame()
		{
			buttonsDown.Clear();
			buttonsUp.Clear();
			keysUp.Clear();
			touches = new Touch[0];
		}
	}

	public struct Resolution
	{
		public int width, height;
		public Resolution(int width, int height) { this.width = width; this.height = height; }
	}

	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
		public static bool fullScreen { get; set; }
		internal static Resolution desktop;
		/// <summary>The desktop's mode; in fullscreen that is the mode the game set. Not to be read while a component is constructed.</summary>
		public static Resolution currentResolution => World.constructing
			? throw new ArgumentException("get_currentResolution is not allowed to be called from a MonoBehaviour constructor or field initializer; call it in Awake or Start.")
			: fullScreen ? new Resolution(width, height) : desktop;
		/// <summary>The display's own mode, the only one the stand-in knows.</summary>
		public static Resolution[] resolutions => new[] { desktop };
		/// <summary>
		/// The new size shows at once here, while Unity applies a resolution change when the
		/// current frame ends.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class Debug
	{
		public static bool isDebugBuild => Host.DebugBuild;
		public static void Log(object message) => Write(message, LogType.Log);
		public static void LogError(object message) => Write(message, LogType.Error);
		public static void LogException(Exception ex) => Write(ex.GetType().Name + ": " + ex.Message, LogType.Exception, ex.StackTrace);

		static void Write(object message, LogType type, string stack = "")
		{
			string text = message?.ToString() ?? "Null";
			Host.Log.Add(type == LogType.Log ? text : type + ": " + text);
			if (Host.Echo) Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
			Application.logCallback?.Invoke(text, stack ?? string.Empty, type);
		}
	}

	/// <summary>Unity's preferences, kept in one file in the persistent folder.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string File => Path.Combine(Host.PersistentPath, "PlayerPrefs.txt");

		static Dictionary<string, string> Values => values ??= Prefs.Read(File);
		internal static void Unload() => values = null;

		static void Set(string key, string value)
		{
			Values[key] = value;
			// Each change is written to the file at once here, while Unity keeps changes in memory
			// until it saves them, as on quitting.
			Prefs.Write(File, Values);
		}

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && int.TryParse(v, out int i) ? i : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value.ToString());
		public static float GetFloat(string key, float defaultValue = 0) =>
			Values.TryGetValue(key, out var v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
		public static void SetFloat(string key, float value) => Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
		public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetString(string key, string value) => Set(key, value);
	}

	/// <summary>The key-value file format shared by both preference stores: one escaped key and value a line.</summary>
	internal static class Prefs
	{
		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
		static string Unescape(string s) => System.Text.RegularExpressions.Regex.Replace(s, @"\\(.)", m => m.Groups[1].Value == "t" ? "\t" : m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value);

		internal static Dictionary<string, string> Read(string path)
		{
			var d = new Dictionary<string, string>();
			if (System.IO.File.Exists(path))
				foreach (var line in System.IO.File.ReadAllLines(path))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0) d[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
				}
			return d;
		}

		internal static void Write(string path, Dictionary<string, string> d)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			System.IO.File.WriteAllLines(path, d.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main => Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

		/// <summary>One screen pixel is one world unit; the camera looks along +z.</summary>
		public Ray ScreenPointToRay(Vector3 p) => new Ray(new Vector3(transform.position.x + p.x, transform.position.y + p.y, transform.position.z), Vector3.forward);
		public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + p;
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		/// <summary>Takes the picture's size from its PNG header.</summary>
		public bool LoadImage(byte[] data)
		{
			// Only PNG data passes; JPG, which Unity's LoadImage also decodes, gives false here,
			// and only the size is kept, no pixels.
			if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return true;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class AudioClip : Object
	{
		public float length { get; internal set; }
		public int frequency { get; internal set; }

		/// <summary>Reads a WAV file's header: its sample rate and, from the data size, its length.</summary>
		internal static AudioClip FromWav(string name, byte[] b)
		{
			int channels = BitConverter.ToInt16(b, 22), rate = BitConverter.ToInt32(b, 24), bits = BitConverter.ToInt16(b, 34);
			int pos = 12, dataSize = 0;
			while (pos + 8 <= b.Length)
			{
				int size = BitConverter.ToInt32(b, pos + 4);
				if (b[pos] == 'd' && b[pos + 1] == 'a' && b[pos + 2] == 't' && b[pos + 3] == 'a') { dataSize = size; break; }
				pos += 8 + size;
			}
			return new AudioClip { name = name, frequency = rate, length = dataSize / (float)(rate * channels * bits / 8) };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, ignoreListenerVolume;
		float startedAt = float.NaN;

		/// <summary>Playing from the call (plus any delay in samples) until the clip ends, or on when looping.</summary>
		public bool isPlaying => !float.IsNaN(startedAt) && clip != null && (loop || Time.time < startedAt + clip.length);
		/// <summary>
		/// Pitch has no effect on how long this stays true here, while in Unity a higher pitch ends
		/// the clip sooner.
		/// </summary>
		public void Play() => startedAt = Time.time;
		/// <summary>
		/// The delay is turned into seconds by the clip's own sample rate here, while Unity counts
		/// these samples at 44100 a second.
		/// </summary>
		public void Play(ulong delay) => startedAt = Time.time + (clip != null && clip.frequency > 0 ? delay / (float)clip.frequency : 0);
		public void Stop() => startedAt = float.NaN;
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1;
		public static bool pause { get; set; }
	}

	public class GUILayoutOption { }

	public enum EventType { Repaint }

	/// <summary>The host runs OnGUI once a frame, as the repaint event.</summary>
	public class Event
	{
		public static Event current { get; } = new Event();
		public EventType type => EventType.Repaint;
	}

	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static int depth { get; set; }
		public static void DrawTexture(Rect position, Texture image) { }

		internal static string clicked, pendingClick;
		internal static void BeginFrame()
		{
			clicked = pendingClick;
			pendingClick = null;
			Host.Labels.Clear();
		}
		internal static void EndFrame() => clicked = null;
	}

	/// <summary>Layout calls are accepted; labels are recorded, a button is true in the frame the host clicks its caption.</summary>
	public static class GUILayout
	{
		public static GUILayoutOption Width(float width) => new GUILayoutOption();
		public static GUILayoutOption Height(float height) => new GUILayoutOption();
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void Label(string text, params GUILayoutOption[] options) => Host.Labels.Add(text);
		public static bool Button(string text, params GUILayoutOption[] options) => text == GUI.clicked;
		/// <summary>
		/// Hands the text back unchanged, so nothing typed reaches it, while Unity's field returns
		/// the edited text.
		/// </summary>
		public static string TextField(string text, params GUILayoutOption[] options) => text;
	}
}
