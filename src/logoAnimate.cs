/*
 * A splash sequence that shows Logo0.png, Logo1.png and onward from the data path in order, then
 * loads the DreamDalePC scene once the next file is missing. Each logo is built into a sprite at
 * runtime. Three seconds after it loads, Update starts a fade through AlphaManager, and
 * ShowNextSplash swaps to the next file half a second later.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class logoAnimate : MonoBehaviour {

    
    
    private int textureNumber = 0;
    
    private float timer = 0.0f;
    private float timerToFade = 1000000.0f;
    
	// Use this for initialization
	void Start () {
	 if(!LoadNextTexture())Application.LoadLevel("DreamDalePC");
	}
	
	// Update is called once per frame
	void Update () {
	
	timer += Time.deltaTime;
	
	   if(timer > timerToFade)
	   {
	    AlphaManager manager = (AlphaManager)FindObjectOfType(typeof(AlphaManager)); 
	    
	     if(manager != null)
         {
	      manager.SendMessage("FadeOut");
	      StartCoroutine(ShowNextSplash()); 
	     }
	     else
	     {		  
		  Application.LoadLevel("DreamDalePC");
	     }
	   
	    // This parks the timer below any pending threshold. After the 0.5 s wait, LoadNextTexture
	    // sets timerToFade to about -9.5 + 3 = -6.5, so the next fade comes three seconds later.
	    timer = -10.0f;
	   }
	   
	 // A click skips the current logo at once, and a pending fade's switch with it.
	 if(Input.GetMouseButtonDown(0))
	 {
	 StopAllCoroutines();
	 // DestroyLogo increments textureNumber, so it must run before LoadNextTexture for the next
	 // file to be read.
	 DestroyLogo();
     if(!LoadNextTexture())
     { 
      Application.LoadLevel("DreamDalePC");
     } 
	 }
	 
	}
	
	public IEnumerator ShowNextSplash()
	{
	   yield return new WaitForSeconds(0.5f);
	   DestroyLogo();
       if(!LoadNextTexture())
       { 
        Application.LoadLevel("DreamDalePC");
       }
	}
	
	private bool LoadNextTexture()
	{
		
		
		string filename = Application.dataPath+"/Logo"+textureNumber+".png";
		if(!File.Exists(filename))
		{
			return false;
		}
		
		 byte[] bytes = File.ReadAllBytes(filename);
         	 	
     	// LoadImage resizes the texture to the image, so 4x4 is only the starting size.
     	Texture2D logoTex = new Texture2D(4, 4);
		logoTex.LoadImage(bytes);
     	
     	tk2dRuntime.SpriteCollectionSize size=tk2dRuntime.SpriteCollectionSize.ForTk2dCamera();
        GameObject go = tk2dSprite.CreateFromTexture(logoTex,size,new Rect(0, 0, logoTex.width,logoTex.height), new Vector2(logoTex.width/2, logoTex.height/2)); 
		go.name = "Logo"+textureNumber;
		go.transform.position = new Vector3(1024, 768, -5.0f);
		tk2dSprite tksprite = go.GetComponent<tk2dSprite>();
		Color tempcolor = tksprite.color;
        tempcolor.a = 0.0f;
        tksprite.color = tempcolor;
		tksprite.SetAlpha(1.0f,2.0f);
		timerToFade = timer + 3.0f;
		
		return true;
	}
    
    private void DestroyLogo()
    {
     GameObject Toclean = GameObject.Find("Logo"+textureNumber);
     if(Toclean != null) DestroyObject(Toclean);
     
     textureNumber++;   
    }
}
