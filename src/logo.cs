/*
 * Runs a splash screen. Two seconds in, the logo slides 2500 units left with iTween, and one
 * second after that the scene fades through AlphaManager and loads "MainMenu". A mouse click skips
 * straight to the menu. ShowNextSplash can chain further "LogoN.png" images from disk, and each
 * one resets the fade deadline.
 */
using UnityEngine;
using System.IO;
using System.Collections;

public class logo : MonoBehaviour {

	private Vector3 startPoint;
	private Vector3 endPoint;
	private float timer = 0.0f;
	private int textureNumber = 0;
	/// <summary>
	/// The large starting value holds off the fade until OnTweenComplete or LoadNextTexture sets a
	/// real deadline.
	/// </summary>
	private float timerToFade = 1000000;
	
	// Use this for initialization
	void Start () {
		startPoint = transform.position;
		endPoint = startPoint - new Vector3(2500,0,0);
		iTween.MoveTo(gameObject,iTween.Hash("delay",2,"position",endPoint,"easeType","easeInOutCubic","speed",1000,"oncomplete","OnTweenComplete"));
	}
	
	// Update is called once per frame
	void Update () {
		timer+=Time.deltaTime;

		if(timer>timerToFade){
				AlphaManager manager = (AlphaManager)FindObjectOfType(typeof(AlphaManager));
				if(manager!=null){
					manager.SendMessage("FadeOut",SendMessageOptions.RequireReceiver);
					StartCoroutine(LoadScene());
				}
				else{
					Debug.Log("-Load main menu");
					Application.LoadLevel("MainMenu");
				}
			// Resetting timer to -10 lets the fade start once. With a deadline of 4.5, it would
			// not fire again until about 14.5 seconds later.
			timer = -10;
		}
		
		if(Input.GetMouseButtonDown(0)){
			Application.LoadLevel("MainMenu");
		}
	}
	
	void OnTweenComplete(){
		timerToFade = timer+1.0f;
		Debug.Log("Logo complete");
	}
	
	public IEnumerator  LoadScene(){
		// Debug builds log every loaded object before the scene changes.
		if(Debug.isDebugBuild){
			Object[] objs = Resources.FindObjectsOfTypeAll(typeof(Object));
			int i=1;
			string st = "objects count = "+objs.Length;
			foreach(Object obj in objs){
				st = st+i+" object = "+obj.name+" \t "+obj.GetType()+"\n";
				++i;
			}
			Debug.Log(st);
		}
		
		// The half-second wait gives the fade-out time to play before FadeOff and the load.
		yield return new WaitForSeconds(0.5f);
		AlphaManager manager = (AlphaManager)FindObjectOfType(typeof(AlphaManager));
		if(manager!=null){
			manager.SendMessage("FadeOff",SendMessageOptions.RequireReceiver);
		}
		Debug.Log("Load main menu");
		Application.LoadLevel("MainMenu");		
	}
	
	public IEnumerator ShowNextSplash()
    {
        yield return new WaitForSeconds(0.5f);
        DestroyLogo();
        if (!LoadNextTexture())
        {
            Application.LoadLevel("MainMenu");
        }
    }
	
	private bool LoadNextTexture(){
		// The path is relative to the working directory. DestroyLogo advances the number, so
		// "./Logo0.png" is followed by "./Logo1.png".
		string textureName = "./Logo"+textureNumber+".png";
		if(!File.Exists(textureName))
			return false;
		byte[] imgByte = System.IO.File.ReadAllBytes(textureName);
		// LoadImage resizes the 4x4 placeholder to the real image size.
		Texture2D tx = new Texture2D(4, 4);
		tx.LoadImage(imgByte);
		tk2dRuntime.SpriteCollectionSize size = tk2dRuntime.SpriteCollectionSize.ForTk2dCamera();
		GameObject logo = tk2dSprite.CreateFromTexture(tx,size,new Rect(0,0,tx.width,tx.height),new Vector2(tx.width/2,tx.height/2));
		logo.name = "Logo"+textureNumber;
		logo.transform.position = new Vector3(1024,768,-5);
		tk2dSprite sprite =logo.GetComponent<tk2dSprite>();
		Color color = sprite.color;
		// The sprite starts at alpha 0 before SetAlpha is applied. The fade deadline is then set
		// three seconds from now.
		color.a = 0.0f;
		sprite.color = color;
		sprite.SetAlpha(1.0f,2.0f);
		timerToFade = timer+3;
		return true;
	}
	
	private void DestroyLogo(){
		GameObject obj = GameObject.Find("Logo"+textureNumber);
		if(obj!=null){
			// The old logo is moved out of view rather than destroyed, and its iTween component is
			// removed.
			obj.transform.position = new Vector3(0,5000,0);
			iTween tween = obj.GetComponent<iTween>();
			if(tween!= null)
				DestroyObject(tween);
		}
		textureNumber++;
	}
}
