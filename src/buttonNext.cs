/*
 * After the button has existed for more than half a second, a press loads "Scene<n+1>" from the
 * current "Scene<n>".
 */
using PreviewLabs;
using UnityEngine;


public class buttonNext : MonoBehaviour {

    private float timer;
	
	// Use this for initialization
    void Start()
    {
    
    }
	
	// Update is called once per frame
    void Update()
    {
        timer+=Time.deltaTime;
    }

	void OnButtonPressed(){
        if (timer > 0.5f){ 
			string levelName = Application.loadedLevelName.Replace("Scene",string.Empty);
			int levelNumber = int.Parse(levelName);

            // In trial mode, at every 18th level the stored key count must be at least the level
            // number. For example, level 18 with 10 keys loads "KeysOut" instead.
            if (TrialManager.IsTrial() && (levelNumber % 18 == 0))
            {
                int skullsCount = PreviewLabs.PlayerPrefs.GetInt("Keys", 0);
                if(levelNumber>skullsCount){
                    Application.LoadLevel("KeysOut");
                    return;
                }
            }

			++levelNumber;
			Application.LoadLevel("Scene"+levelNumber);
        }
	}
}
