/*
 * Persists across scene loads and, after each load, destroys the platform roots that don't match
 * the running platform. It keeps iOS on iPhone, Standalone on desktop players and editors, and
 * Android on Android.
 */
using UnityEngine;

public class platformSpecificSelector : MonoBehaviour {

   void Start () {
      DontDestroyOnLoad(this);
   }
   
   void OnLevelWasLoaded() {
      if(Application.platform == RuntimePlatform.IPhonePlayer) {
				Debug.Log("Destroy not-ios objects");
         // GameObject.Find returns only active objects and one match per name, so inactive or
         // duplicate roots survive.
         GameObject go = GameObject.Find("Standalone");
         if(go != null) {
            DestroyObject(go);
         }
         
         go = GameObject.Find("Android");
         if(go != null) {
            DestroyObject(go);
         }
      }

      // On platforms not listed in any branch, all three objects are kept.
      if(Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor) {   
         GameObject go = GameObject.Find("Android");
         if(go != null) {
            DestroyObject(go);
         }
         
         go = GameObject.Find("iOS");
         if(go != null) {
            DestroyObject(go);
         }
      }
      
      if(Application.platform == RuntimePlatform.Android) {      
         GameObject go = GameObject.Find("Standalone");
         if(go != null) {
            DestroyObject(go);
         }
       
         go = GameObject.Find("iOS");
         if(go != null) {
            DestroyObject(go);
         }         
      }
      
	}
}
