/*
 * Sums stored diamonds and counts trophies over levels levelStart to levelEnd, then writes them
 * into child labels through formatAlmaz and formatKubok. It also shows the stored key count as
 * "x<n>". prizeKubok reads these public totals.
 */
using UnityEngine;

public class menuTotalCounter : MonoBehaviour
{
	public int almazCount = 0;
	public int kubokCount = 0;
	public int keysCount = 0;
	public int levelStart = 1;
	public int levelEnd = 100;
	public string formatAlmaz;
	public string formatKubok;
	

	// Use this for initialization
	void Start ()
	{
		for(int i=levelStart; i<=levelEnd; i++)
		{
			string sceneName = "Scene"+i;
            almazCount += PreviewLabs.PlayerPrefs.GetInt(sceneName+"Almaz", 0);
            // Only a trophy value of exactly 1 is counted, so grades 2 and 3 add nothing here.
            if (PreviewLabs.PlayerPrefs.GetInt(sceneName + "Kubok", 0) == 1)
				kubokCount++;
		}
		
		{
			Transform label = transform.FindChild("textAlmazCount");
			if(label != null){
				string text = string.Format(formatAlmaz,almazCount);
				// SendMessage needs a SetText receiver on the label, such as menuText, or it logs
				// an error.
				label.SendMessage("SetText",text);
			}
		}

		{
			Transform label = transform.FindChild("textKubokCount");
			if(label != null){
				string text = string.Format(formatKubok,kubokCount);
				label.SendMessage("SetText",text);
			}
		}
		UpdateKeys();
	}

	void UpdateKeys()
	{
      Transform label = transform.FindChild("textKeysCount");
      if (label != null)
      {
        keysCount = PreviewLabs.PlayerPrefs.GetInt("Keys", 0);
        string text = string.Format("x{0}", keysCount);
        label.SendMessage("SetText", text);
      }
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
