/*
 * Builds a level-select tile from stored progress. A locked level gets the closed background and
 * loses its number, while an open one shows its number. Trophy and diamond badges show their grade
 * or are removed when zero. A press loads the level only if it is open.
 */
using UnityEngine;

public class buttonLevel : MonoBehaviour {

	public string levelName;

	private bool myActive = true;

	// Use this for initialization
	void Start () {
		// Scene1 is written as enabled every time a tile starts, so the first level is always
		// open.
		PreviewLabs.PlayerPrefs.SetInt("Scene1Enabled",1);
		int levelEnabled = PreviewLabs.PlayerPrefs.GetInt(levelName+"Enabled",0);
		
		tk2dSprite spr = GetComponent<tk2dSprite>();
		if(levelEnabled == 0 && spr != null){
					spr.spriteId = spr.GetSpriteIdByName("slClosedBG");
					myActive = false;
		}
		
		Transform number = transform.FindChild("Number");
		if(number!=null){
			if(!myActive){
				Destroy(number.gameObject);
			}
			else{
				tk2dTextMesh number3DText = number.GetComponent<tk2dTextMesh>();
				if(number3DText!=null){
					// For example, "Scene12" becomes the label "12".
					string levelNumber = levelName.Replace("Scene",string.Empty);
					number3DText.text = levelNumber;
					number3DText.Commit();
				}
			}
		}
		
		int kubok = PreviewLabs.PlayerPrefs.GetInt(levelName+"Kubok",0);
		Transform kubokTransform = transform.FindChild("Kubok");
		if(kubokTransform!=null){
			tk2dSprite kubokSprite = kubokTransform.GetComponent<tk2dSprite>();
		
			// Grades 1 to 3 pick "slKubok1" to "slKubok3". Any other nonzero value keeps the
			// badge's current image, and 0 removes the badge below.
			if(kubokSprite != null)
					if(kubok>0 && kubok<4)
						kubokSprite.spriteId = kubokSprite.GetSpriteIdByName("slKubok"+kubok);
			
			if(kubok == 0){
				Destroy(kubokTransform.gameObject);
			}
		}
		
		int almaz = PreviewLabs.PlayerPrefs.GetInt(levelName+"Almaz",0);
		Transform almazTransform = transform.FindChild("Almaz");
		if(almazTransform!=null){
			tk2dSprite almazSprite = almazTransform.GetComponent<tk2dSprite>();
		
			// The diamond badge follows the same rule, using "slAlmaz1" to "slAlmaz3".
			if(almazSprite != null)
					if(almaz>0 && almaz<4)
						almazSprite.spriteId = almazSprite.GetSpriteIdByName("slAlmaz"+almaz);
			
			if(almaz == 0){
				Destroy(almazTransform.gameObject);
			}
		}
		
		
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnButtonPressed(){
		if(myActive){
			SoundManager.PlayAudio("menu_click");
			Application.LoadLevel(levelName);
		}
	}
}
