/*
 * Creates one persistent GameObject holding a SoundManager the first time it is needed, loads an
 * XML list of named sounds from Resources into a static table, and plays them by name as
 * short-lived AudioSource components. Each sound name maps to a list of clips, and each play picks
 * one of them at random. Sound and music on/off flags and volumes are read from PlayerPrefs in
 * Start and saved by the setters, while UpdateSounds and UpdateMusic push them to live sources.
 * The music track depends on which Board object exists in the loaded scene, and scene loads and
 * focus changes restart or stop it.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Text;
using System.Collections;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour
{
	/// <summary>
	/// Assigned on the first read of Instance; every static play method goes through GetInstance,
	/// so the first play call creates the object and its sound table.
	/// </summary>
	private static SoundManager instance = null;

	private SoundManager()
	{
	}
	
	private static SoundManager Instance
    {
        get
        {
            if (instance == null)
            {
				GameObject gameObject = new GameObject("Sound manager");
				// instance must be set before LoadSounds runs, because LoadSounds calls
				// GetInstance; if instance were still null, that call would build another object
				// and recurse.
				instance = gameObject.AddComponent(typeof(SoundManager)) as SoundManager;
				LoadSounds("Sounds");
				
				// Keeps the object, its sources and currentMusic alive across scene loads, which
				// OnLevelWasLoaded relies on.
				DontDestroyOnLoad(gameObject);
            }
            return instance;
        }
    }

	public static SoundManager GetInstance()
	{
		return SoundManager.Instance;
	}
	
	/// <summary>
	/// Maps a sound name to a List&lt;AudioClip&gt;. It is static, null until the first load, and
	/// replaced as a whole by each LoadSounds call.
	/// </summary>
	static Hashtable hashTable;
	
	/// <summary>
	/// Name of the track now playing, or "None". UpdateMusic compares against it so the same track
	/// is not restarted.
	/// </summary>
	string currentMusic = "None";
	public bool soundEnabled = true;
	public bool musicEnabled = true;
	
	float musicVolume = 0.55f;
	float soundVolume = 1.0f;

	/// <summary>
	/// The looping music source. UpdateSounds skips it, so sound volume and the sound switch never
	/// touch music.
	/// </summary>
	AudioSource currentMusicSource;
	bool mediaPlayerPaused = false;
	AudioClip musicClip;

	/// <summary>
	/// Expects a root element named sounds whose sound children carry a name, and each child of a
	/// sound names a clip under Resources/Sounds. Returns false only when the XML asset itself is
	/// missing. A clip that fails to load is logged and skipped, so a sound can end up with fewer
	/// samples than listed.
	/// </summary>
	public static bool LoadSounds(string fileName)
	{
		// Makes sure instance exists before its name is changed at the end. On a very first call
		// this also runs the default "Sounds" load, whose table this call then replaces.
		GetInstance().OnApplicationPause(false);
	
		string filePath = "Sounds/" + fileName;
		XmlDocument xmlSound = new XmlDocument();
		TextAsset pathAsset = (TextAsset)Resources.Load(filePath, typeof(TextAsset));
		if (pathAsset == null)
		{
			Debug.Log(filePath + " file not found.");
			return false;
		}
		
		// The asset text is turned back into UTF-8 bytes so that XmlDocument.Load can read it from
		// a stream.
		byte[] docBytes = Encoding.UTF8.GetBytes(pathAsset.text);
		MemoryStream memStream = new MemoryStream(docBytes);

        memStream.Flush();
        memStream.Position = 0;
		
		xmlSound.Load(memStream);
		hashTable = new Hashtable();
		
		int soundsLoaded = 0;
		int samplesLoaded = 0;
		
		foreach(XmlNode xNodeSounds in xmlSound.SelectNodes("sounds"))
		{
			foreach (XmlNode xNodeSound in xNodeSounds.ChildNodes)
			{
				if (xNodeSound.Name == "sound")
				{
					List<AudioClip> sampleList = new List<AudioClip>();
					
					// Every child node of a sound is treated as a sample and read through its name
					// attribute.
					foreach (XmlNode xNodeSample in xNodeSound.ChildNodes)
					{
						AudioClip sample = Resources.Load("Sounds/" + xNodeSample.Attributes["name"].Value) as AudioClip;
						
						if (sample != null)
						{
							sampleList.Add(sample);							
							samplesLoaded ++;
						}
						else
						{
							Debug.Log("load " + xNodeSample.Attributes["name"].Value + " error!");
						}
					}

					// Hashtable.Add throws ArgumentException if two sound elements share a name.
					hashTable.Add(xNodeSound.Attributes["name"].Value, sampleList);
					soundsLoaded ++;
				}
			}
		}
		Resources.UnloadAsset(pathAsset);

		// Appends the totals to the object's name, for example "Sound manager   Sounds 12
		// Samples 30".
		SoundManager.instance.name = SoundManager.instance.name +
									 "   Sounds " + soundsLoaded + 
									 "   Samples " + samplesLoaded;
							
		return true;
	}

	public static AudioSource PlayAudio(string a_name)
	{
		return GetInstance().PlaySample(a_name, 1.0f);
	}
	
	public static AudioSource PlayAudio(string a_name, float a_volume)
	{
		return GetInstance().PlaySample(a_name, a_volume);
	}
	
	public static AudioSource PlayAudioAsObject(string a_name)
	{
		return GetInstance().PlaySampleAsObject(a_name, 1.0f);
	}
	
	public static AudioSource PlayAudioAsObject(string a_name, float a_volume)
	{
		return GetInstance().PlaySampleAsObject(a_name, a_volume);
	}
	
	public static AudioSource PlayAudio(AudioClip clip)
	{
		return GetInstance().PlaySample(clip);
	}

	/// <summary>
	/// Returns null when sound is off or the name is not in the table. Otherwise it adds a
	/// temporary AudioSource to the manager's own object and destroys only that component after the
	/// clip's length, so several samples can overlap on one object.
	/// </summary>
	public AudioSource PlaySample(string a_name, float a_volume)
	{
		if (!soundEnabled)
		{
			return null;
		}
        if (!hashTable.ContainsKey(a_name)) return null;
		GameObject gameObject = GetInstance().gameObject;
		
		AudioSource audio = gameObject.AddComponent<AudioSource>();
		List<AudioClip> sampleList = (List<AudioClip>)hashTable[a_name];
		// Integer Random.Range excludes its upper bound, so for 3 clips it picks index 0, 1 or 2.
		audio.clip = sampleList[UnityEngine.Random.Range(0, sampleList.Count)];
		audio.volume = a_volume;
		audio.Play();
		
		Destroy(audio, audio.clip.length);
		return audio;
	}
	
	/// <summary>
	/// Chooses a clip the same way as PlaySample, but on a new GameObject named after the sound;
	/// the whole object is destroyed when the clip ends.
	/// </summary>
	public AudioSource PlaySampleAsObject(string a_name, float a_volume)
	{
		if (!soundEnabled)
		{
			return null;
		}
        if (!hashTable.ContainsKey(a_name)) return null;
		GameObject gameObject = new GameObject(a_name);
		
		AudioSource audio = gameObject.AddComponent<AudioSource>();
		List<AudioClip> sampleList = (List<AudioClip>)hashTable[a_name];
		audio.clip = sampleList[UnityEngine.Random.Range(0, sampleList.Count)];
		audio.volume = a_volume;
		audio.Play();
		
		Destroy(gameObject, audio.clip.length);
		return audio;
	}
	
	/// <summary>
	/// Plays a given clip at the default source volume. There is no table lookup, only the
	/// soundEnabled check.
	/// </summary>
	public AudioSource PlaySample(AudioClip clip)
	{
		if (!soundEnabled)
		{
			return null;
		}
		GameObject gameObject = GetInstance().gameObject;
		
		AudioSource audio = gameObject.AddComponent<AudioSource>();
		audio.clip = clip;
		audio.Play();
		
		Destroy(audio, audio.clip.length);
		return audio;
	}

	/// <summary>
	/// Unloads the previous music clip, loads Resources/Sounds/&lt;a_name&gt;, and adds a looping
	/// source at musicVolume. It does not stop older sources; UpdateMusic does that before calling
	/// it. Returns null if the clip is missing.
	/// </summary>
	public AudioSource PlayMusic(string a_name)
	{
		if (musicClip != null)
		{
			Resources.UnloadAsset(musicClip);
			musicClip = null;
		}
		musicClip = Resources.Load("Sounds/" + a_name) as AudioClip;
		
		if (musicClip)
		{
			GameObject gameObject = GetInstance().gameObject;

			AudioSource audio = gameObject.AddComponent<AudioSource>();
			audio.clip = Resources.Load("Sounds/" + a_name) as AudioClip;
			audio.loop = true;
			audio.volume = musicVolume;
			audio.Play();
			return audio;
		}
		return null;
	}
	
	/// <summary>
	/// Saved flags are stored as 1/0 ints. The defaults are on with volume 1.0 for sound and on
	/// with 0.55 for music.
	/// </summary>
	void Start()
	{
		int soundEnabledValue = PlayerPrefs.GetInt("SoundEnabled", 1);
		soundVolume = PlayerPrefs.GetFloat("SoundVolume", 1.0f);
		
		soundEnabled = soundEnabledValue == 1;
		AudioListener.volume = soundVolume;
		UpdateSounds();
		
		int musicEnabledValue = PlayerPrefs.GetInt("MusicEnabled", 1);
		musicVolume = PlayerPrefs.GetFloat("MusicVolume", 0.55f);
		
		musicEnabled = musicEnabledValue == 1;
		UpdateMusic();
	}
		
	public float GetMusicVolume()
	{
		return musicVolume;
	}

	public void SetMusicVolume(float a_volume)
	{
		musicVolume = a_volume;
		PlayerPrefs.SetFloat("MusicVolume", musicVolume);
		UpdateMusic();
	}
	
	public float GetSoundVolume()
	{
		return soundVolume;
	}

	/// <summary>
	/// The sound volume is applied in two places: as the global AudioListener.volume and on every
	/// non-music source through UpdateSounds.
	/// </summary>
	public void SetSoundVolume(float a_volume)
	{
		soundVolume = a_volume;
		
		PlayerPrefs.SetFloat("SoundVolume", soundVolume);
		
		AudioListener.volume = soundVolume;
		
		UpdateSounds();
	}

	void Update()
	{
	}

	/// <summary>
	/// Unlike SetSoundVolume, this does not call UpdateSounds, so sources already playing keep
	/// their enabled state. New plays check soundEnabled.
	/// </summary>
	public void SoundEnable(bool a_value)
	{
		soundEnabled = a_value;
		
		if (a_value == true)
		{
			PlayerPrefs.SetInt("SoundEnabled", 1);
		}
		else
		{
			PlayerPrefs.SetInt("SoundEnabled", 0);
		}
		
		AudioListener.volume = soundVolume;
	}
		
	private void UpdateSounds()
	{
		// FindObjectsOfType returns every active AudioSource in the scene, including those on
		// other game objects, so all of them get the sound volume and the on/off state.
		AudioSource[] sounds = (AudioSource[])FindObjectsOfType(typeof(AudioSource));
		
		foreach (AudioSource sound in sounds)
		{
			if (sound != currentMusicSource)
			{
				sound.volume = soundVolume;
				sound.enabled = soundEnabled;
			}
		}
	}

	public void MusicEnable(bool a_value)
	{
		musicEnabled = a_value;
		
		if (a_value == true)
		{
			PlayerPrefs.SetInt("MusicEnabled", 1);
		}
		else
		{
			PlayerPrefs.SetInt("MusicEnabled", 0);
		}
	
		UpdateMusic();
	}

	/// <summary>
	/// Later Find checks win: a scene with Board3 plays Tschaikovsky_Grieg even if Board also
	/// exists, and with no board it plays Fairy_Menu. On a change, the old source is stopped and
	/// destroyed before the new one starts. Music ignores listener volume, so only musicVolume sets
	/// how loud it is.
	/// </summary>
	private void UpdateMusic()
	{
		if (musicEnabled)
		{
			string newMusic = "Fairy_Menu";
			
			GameObject board = GameObject.Find("Board");
			if (board != null) newMusic = "Anitras_Dance";

			board = GameObject.Find("Board2");
			if (board != null) newMusic = "Ravel_Bolero";
			
			board = GameObject.Find("Board3");
			if (board != null) newMusic = "Tschaikovsky_Grieg";
			
			if (currentMusic != newMusic) 
			{
				if (currentMusicSource != null)
				{
					currentMusicSource.Stop();
					Destroy(currentMusicSource);
				}
				if (musicEnabled)
				{
					currentMusicSource = PlayMusic(newMusic);
					currentMusic = newMusic;
				}
			}
			currentMusicSource.ignoreListenerVolume = true;
			currentMusicSource.volume = musicVolume;
		}
		else
		{
			if (currentMusicSource != null)
			{
				currentMusicSource.Stop();
				Destroy(currentMusicSource);
				// Resetting the name makes re-enabling music start a track again.
				currentMusic = "None";
			}
		}
	}
	
	/// <summary>
	/// Runs after each scene load, so music follows the new board and existing sources pick up the
	/// settings. For a scene such as Scene7, the text after Scene must parse as an int and gives
	/// the event name Level_007_Start.
	/// </summary>
	void OnLevelWasLoaded()
	{
			UpdateMusic();
			UpdateSounds();
		if (Application.loadedLevelName.StartsWith("Scene"))
		{
			string level = Application.loadedLevelName.Replace("Scene", string.Empty);
			int iLevel = int.Parse(level);
			Flurry.logEvent("Level_" + iLevel.ToString("D3") + "_Start", false);
		}
	}
	
	void OnApplicationPause(bool pause)
	{
	}
	
	/// <summary>
	/// Losing focus pauses and mutes the listener and stops music. Regaining focus restores the
	/// saved sound volume and restarts the music from its beginning.
	/// </summary>
	void OnApplicationFocus(bool focus)
	{
		if (!focus)
		{
			AudioListener.pause = true;
			AudioListener.volume = 0.0f;
			
			if (currentMusicSource != null)
			{
				currentMusicSource.Stop();
			}
		}
		else
		{
			AudioListener.pause = false;
			AudioListener.volume = soundVolume;
			
			if (currentMusicSource != null)
			{
				currentMusicSource.Play();
			}
		}
	}
}
