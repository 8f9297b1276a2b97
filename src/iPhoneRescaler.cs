/*
 * Adjusts each loaded scene except LogosPC and DravaNia. Start runs the handler for the first
 * scene and keeps this object alive, so Unity calls OnLevelWasLoaded on later loads. The handler
 * adds BoardSides when any board exists; otherwise it parents Sides under BG or buttonBG and names
 * it BG. On the 4y platform it also scales eligible sprites.
 */
using UnityEngine;

public class iPhoneRescaler : MonoBehaviour {
	
	void Awake()
	{
	}
	
	void Start()
	{
		OnLevelWasLoaded();
		DontDestroyOnLoad(this);
	}
	
	void OnLevelWasLoaded()
	{
		if(Application.loadedLevelName == "LogosPC")
			return;
		
		if(Application.loadedLevelName == "DravaNia" )
			return;
		
		GameObject board = GameObject.Find("Board");
		GameObject board2 = GameObject.Find("Board2");
		GameObject board3 = GameObject.Find("Board3");
		GameObject BG = GameObject.Find("BG");
		if(BG == null)
			BG = GameObject.Find ("buttonBG");
		
		if(board != null || board2 != null || board3 != null)
		{
			Object.Instantiate(Resources.Load ("BoardSides"));
		}
		else if(BG != null)
		{
			GameObject obj = Instantiate (Resources.Load ("Sides")) as GameObject;
			obj.transform.parent = BG.transform;
			obj.name = "BG";
		}
		
		//rescale sprites to 
		if(tk2dSystem.CurrentPlatform == "4y")
		{
			tk2dSprite [] sprites = (tk2dSprite [])Object.FindObjectsOfType (typeof (tk2dSprite));
			string str = "recals sprites count : " + sprites.Length;
			foreach (tk2dSprite sprite in sprites) 
			{
				bool builtForPlatform = false;
				if(sprite.name == "Lunka")
					continue;
				if(sprite.collection.name == "ExploseCollection" || sprite.collection.name == "GameObjects1" || sprite.collection.name == "GameObjects2" || sprite.collection.name == "MySpriteCollection")
				{
				str += "\nSKIP sprite " + sprite.name;
				continue;
				}
				// && binds tighter than ||, so sprites named BarierQRound or Hole are skipped
				// whatever their collection.
				if(sprite.collection.name == "MySpriteCollection" && sprite.name == "BarierCorner" || sprite.name == "BarierQRound" || sprite.name == "Hole")
					continue;
				
				foreach(string s in sprite.collection.spriteCollectionPlatforms)
				{
					if(s == tk2dSystem.CurrentPlatform)
					{
						builtForPlatform = true;
					}
				}
				
				str += "\nrecals sprite " + sprite.name;
				str += "  \t" + sprite.collection.name;
				// Only sprites whose collection lists the current platform grow by 1.42 in x and
				// y. A minorDecor sprite is scaled first and then has its sprite component
				// destroyed.
				if(builtForPlatform)
					sprite.scale = new Vector3(sprite.scale.x * 1.42f ,sprite.scale.y * 1.42f , sprite.scale.z);
				if(sprite.name == "minorDecor")
				{
					DestroyObject(sprite);
				}
				
			} 
			Debug.Log (str);
			
			GameObject bgStart = GameObject.Find("StarterBG");
		if( bgStart != null)
		{
			tk2dSprite[] starterSprites = bgStart.GetComponentsInChildren<tk2dSprite>();
			foreach(tk2dSprite s in starterSprites)
			{
				// Resets StarterBG sprites to unit scale while keeping the sign, undoing the 1.42
				// above: (-1.42, 1.42, 1) becomes (-1, 1, 1).
				s.scale = new Vector3(1 * Mathf.Sign( s.scale.x), 1 * Mathf.Sign( s.scale.y), s.scale.z);
			}
			bgStart.transform.localScale = new Vector3(1 , 1 , bgStart.transform.localScale.z);
		}
			
		}
	}
}
