/*
 * A confirm dialog for deleting the profile named in its text mesh, which SetProfile fills in.
 * Either choice closes this dialog and opens another one.
 */
using UnityEngine;

public class deleteProfileController : MonoBehaviour {
	public tk2dUIItem okButton;
	public tk2dUIItem cancelButton;
	public tk2dTextMesh profileName;
	
	void OnEnable()
	{
		okButton.OnClick += OKButton;
		cancelButton.OnClick += CancelButton;
	}
	
	void OnDisable()
	{
		okButton.OnClick -= OKButton;
		cancelButton.OnClick -= CancelButton;
	}
	
	void OKButton()
	{
		ProfileManager.DeleteProfile(profileName.text);
		
        GameObject NameGetter = GameObject.Find("Standalone/Profile/Username");
        
        if(NameGetter != null)
        {
        	NameGetter.SendMessage("UpdateName", string.Empty);	
        }
        

		// Destruction is deferred to the end of the frame, so the code below still runs.
		DestroyObject(gameObject);	
		
		string[] profiles = ProfileManager.GetProfilesList();
		
		// With no profiles left, the create dialog opens with Cancel disabled, so a new profile
		// must be made.
		if(profiles.Length == 0)
		{
		GameObject controls = Instantiate(Resources.Load("Controls/CreateProfile")) as GameObject;
		controls.SendMessage("CancelEnable", false);
		}
		else
		{  
		Instantiate(Resources.Load("Controls/SelectProfile"));
		}
		
	}
	
	void CancelButton()
	{
		DestroyObject(gameObject);		
 		Instantiate(Resources.Load("Controls/SelectProfile"));
	}
	
	void SetProfile(string a_profileName)
	{
		profileName.text = a_profileName;
		profileName.Commit();
	}
}
