/*
 * Replaces the start button's sprite with a localized logo image loaded from disk. On press, it
 * sends BeginSlide to every slideObject and loads SelectStage 0.35 seconds later.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class buttonStart : MonoBehaviour {
	// Use this for initialization
	
	void Start () 
	{
		LoadNextTexture();
	}
	
	/// <summary>
	/// Reads dataPath/Logo plus the current language plus .png; if the file is missing, returns
	/// false and keeps the existing sprite. Otherwise LoadImage resizes the 4x4 texture to the
	/// image's size, the old sprite is destroyed, and a center-anchored sprite made from the
	/// texture is placed 300 units below and parented here.
	/// </summary>
	bool LoadNextTexture()
	{
		LocalizationManager.GetInstance();	//	Returns instance of Language Manager
        string logoPath = Application.dataPath + "/Logo" + LocalizationManager.currentLanguage + ".png";
		Debug.Log (logoPath);
        if (!File.Exists (logoPath)) 
		{
		   return false;
	   	}
		
        byte[] fileData = File.ReadAllBytes(logoPath);
        Texture2D t = new Texture2D (4, 4);
        t.LoadImage(fileData);
		tk2dSprite sp = GetComponent<tk2dSprite>();
		DestroyObject(sp);
		tk2dRuntime.SpriteCollectionSize s = tk2dRuntime.SpriteCollectionSize.ForTk2dCamera();
		// The anchor is the image's center.
		GameObject go = tk2dSprite.CreateFromTexture(t, s, new Rect(0,0,t.width, t.height), new Vector2(t.width/2, t.height/2));
		go.transform.position = gameObject.transform.position + new Vector3(0, -300, 0);
		go.transform.parent = gameObject.transform;
        return true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnButtonPressed()
	{
		SoundManager.PlayAudio("menu_click");
		
		slideObject[] obj = (slideObject[])Object.FindObjectsOfType (typeof(slideObject));
		foreach (slideObject t in obj)
		{
			t.SendMessage("BeginSlide");
		}
		
		StartCoroutine(LoadScene());
	}
	
	public IEnumerator LoadScene()
	{
		yield return new WaitForSeconds(0.35f);
		Application.LoadLevel("SelectStage");
	}
}
