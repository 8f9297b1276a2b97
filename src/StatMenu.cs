/*
 * Runs the level-complete screen. It sets child sprites' alpha to 0 with useAnimationCurve on,
 * marks this level and the next as enabled, and saves a Kubok score from the remaining lives and
 * an Almaz score from how many Almaz-tagged objects remain. Once a level is saved with Kubok 1 and
 * Almaz 3, neither score is written again. A coroutine then plays the win sounds with short
 * delays, one crystal sound per earned Almaz, and removes the Almaz icons that were not earned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StatMenu : MonoBehaviour {

	/// <summary>
	/// True when this level already holds Kubok 1 and Almaz 3; while it is set, neither score is
	/// saved.
	/// </summary>
	bool bestRecord = false;
	
	// Use this for initialization
	void Start () 
	{
		tk2dSprite[] sprites = GetComponentsInChildren<tk2dSprite>();
		
		foreach (tk2dSprite sprite in sprites)
		{
			Color c = sprite.color;
			
			c.a = 0.0f;
			sprite.color = c;
			
			sprite.useAnimationCurve = true;
		}

		// When DeviceUtil.height is under 700, sprites are scaled up 1.2 times in x and y.
		if (DeviceUtil.height < 700)
		{
			foreach (tk2dSprite sprite in sprites)
			{
				sprite.scale = new Vector3(sprite.scale.x * 1.2f, sprite.scale.y * 1.2f, sprite.scale.z);
			}
		}
		// A scene named Scene12 gives 12, logs Level_012_Complete, and sets Scene12Enabled and
		// Scene13Enabled to 1.
		string level = Application.loadedLevelName.Replace("Scene", string.Empty);
		int iLevel = int.Parse(level);
			
		Flurry.logEvent("Level_" + iLevel.ToString("D3") + "_Complete", false);
		
		PreviewLabs.PlayerPrefs.SetInt("Scene" + iLevel + "Enabled", 1);
		
		iLevel += 1;
		PreviewLabs.PlayerPrefs.SetInt("Scene" + iLevel + "Enabled", 1);
		
		int saveKubok = PreviewLabs.PlayerPrefs.GetInt(Application.loadedLevelName + "Kubok", 0);
		int saveAlmaz = PreviewLabs.PlayerPrefs.GetInt(Application.loadedLevelName + "Almaz", 0);	
		if (saveKubok == 1 && saveAlmaz == 3)
		{
			bestRecord = true;
		}
		
		GameObject gameObjectLives = GameObject.Find("Lives");
		Transform transformKubok = transform.FindChild("Kubok");
			
		if (gameObjectLives != null && transformKubok != null)
		{
			Lives lives = gameObjectLives.GetComponent<Lives>();
			tk2dSprite kubok = transformKubok.GetComponent<tk2dSprite>();
			
			if (lives != null && kubok != null)
			{
				int iLives = lives.iLives;
				// Lives 0 to 2 map to mKubok3 down to mKubok1, so 2 lives shows mKubok1. Any other
				// count destroys only the sprite component. The saved value is still 3 minus
				// lives, so 3 lives saves 0.
				if (iLives > -1 && iLives < 3)
				{
					kubok.spriteId = kubok.GetSpriteIdByName("mKubok" + (3 - iLives));
				}
				else
				{
					Destroy(kubok);
				}
					
				if (!bestRecord)
				{
					PreviewLabs.PlayerPrefs.SetInt(Application.loadedLevelName + "Kubok", (3 - iLives));
				}
			}
		}
		
		// Saves the Almaz result straight away; GetAlmazCount saves it again once the coroutine
		// reaches it.
		PreSaveAlmazCount();
		
		StartCoroutine(InitSounds());
	}
	
	/// <summary>
	/// Counts the objects still tagged Almaz and removes icons from the top: 1 remaining removes
	/// Almaz3, 2 remove Almaz2 and Almaz3, and 3 remove all three. It stores and logs 3 minus that
	/// count, along with the saved Kubok value, as &lt;scene&gt;_Result.
	/// </summary>
	int GetAlmazCount()
	{
		GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Almaz");

		if (gameObjects.Length == 1)
		{
			Destroy(transform.FindChild("Almaz3").gameObject);
		}
			
		if (gameObjects.Length == 2)
		{
			Destroy(transform.FindChild("Almaz2").gameObject);
			Destroy(transform.FindChild("Almaz3").gameObject);
		}
			
		if (gameObjects.Length == 3)
		{
			Destroy(transform.FindChild("Almaz1").gameObject);
			Destroy(transform.FindChild("Almaz2").gameObject);
			Destroy(transform.FindChild("Almaz3").gameObject);
		}
		
		if (!bestRecord)
		{
			PreviewLabs.PlayerPrefs.SetInt(Application.loadedLevelName + "Almaz", (3 - gameObjects.Length));
			PreviewLabs.PlayerPrefs.Flush();
		}
		
		Dictionary<string, string> dict = new Dictionary<string, string>();
		int kubok = PreviewLabs.PlayerPrefs.GetInt(Application.loadedLevelName + "Kubok", 0);
		dict.Add("KubokCount", kubok.ToString());
		dict.Add("AlmazCount", (3 - gameObjects.Length).ToString());
		Flurry.logEventWithParameters(Application.loadedLevelName + "_Result", dict, false);
		
		return gameObjects.Length;
	}
	
	void PreSaveAlmazCount()
	{
		GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Almaz");

		if (!bestRecord)
		{
			PreviewLabs.PlayerPrefs.SetInt(Application.loadedLevelName + "Almaz", (3 - gameObjects.Length));
			PreviewLabs.PlayerPrefs.Flush();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	/// <summary>
	/// Plays win, then win_kubok after 1 s. Each crystal sound follows a short wait, and the
	/// sequence stops early by remaining count, so 1 remaining plays crystal 1 and 2 only.
	/// </summary>
	IEnumerator InitSounds()
	{
		SoundManager.PlayAudio("win", 0.8f);
		
		yield return new WaitForSeconds(1.0f);
		
		SoundManager.PlayAudio("win_kubok", 1.0f);
		
		// The icons are removed here, after the first delay, not in Start.
		int count = GetAlmazCount();
		
		if (count == 3)
		{
			yield break;
		}
		
		yield return new WaitForSeconds(0.5f);
		
		SoundManager.PlayAudio("win_crystal_1", 0.8f);
		
		if (count == 2)
		{
			yield break;
		}
		
		yield return new WaitForSeconds(0.15f);

		SoundManager.PlayAudio("win_crystal_2", 0.8f);
		
		if (count == 1)
		{
			yield break;
		}
		
		yield return new WaitForSeconds(0.15f);
		
		SoundManager.PlayAudio("win_crystal_3", 0.8f);	
		
		
	}
}
