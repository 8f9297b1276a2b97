/*
 * A profile menu that hands off to the create, rename or delete dialog loaded from Resources. It
 * passes the selected entry's name to rename and delete through a SetProfile message, and destroys
 * itself each time.
 */
using UnityEngine;

public class profileController : MonoBehaviour {
	
	public tk2dUIItem createProfile;
	public tk2dUIItem renameProfile;
	public tk2dUIItem deleteProfile;
	public tk2dUIToggleButtonGroup profileList;
	
	void OnEnable()
	{
		createProfile.OnClick += CreateProfile;
		renameProfile.OnClick += RenameProfile;
		deleteProfile.OnClick += DeleteProfile;
	}
	
	void OnDisable()
	{
		createProfile.OnClick -= CreateProfile;
		renameProfile.OnClick -= RenameProfile;
		deleteProfile.OnClick -= DeleteProfile;
	}

	
	void CreateProfile()
	{
		// The create dialog needs no selection, so nothing is sent to it.
		Instantiate(Resources.Load("Controls/CreateProfile"));
		DestroyObject(gameObject);
	}
	
	void RenameProfile()
	{
		GameObject controls = Instantiate(Resources.Load("Controls/RenameProfile")) as GameObject;
		DestroyObject(gameObject);
		
		// Reading the list after DestroyObject works because destruction waits until the frame
		// ends; with nothing selected, no name is sent.
		tk2dUIToggleButton selectedToggleButton = profileList.SelectedToggleButton;
		profileButton selectedProfile = null;
		if (selectedToggleButton != null) 
		selectedProfile = selectedToggleButton.GetComponent<profileButton>();
		
		if(controls != null && selectedProfile != null)
		{	
		 controls.SendMessage("SetProfile",selectedProfile.profileName);	
		}
	}
	
	void DeleteProfile()
	{
		GameObject controls = Instantiate(Resources.Load("Controls/DeleteProfile")) as GameObject;
		
		tk2dUIToggleButton selectedToggleButton = profileList.SelectedToggleButton;
		profileButton selectedProfile = null;
		if (selectedToggleButton != null) 
		selectedProfile = selectedToggleButton.GetComponent<profileButton>();
		
		if(controls != null && selectedProfile != null)
		{	
		 controls.SendMessage("SetProfile",selectedProfile.profileName);	
		}
		
		DestroyObject(gameObject);
	}
	
	void Start()
	{
		string[] profiles = ProfileManager.GetProfilesList();
		
		// Ten or more profiles remove the Create button, so 10 folders hide it while 9 still allow
		// a tenth.
		if(profiles.Length > 9)
		{
			DestroyObject(createProfile.gameObject);
		}
		
	}
	
	void Update()
	{

	}
	


}
