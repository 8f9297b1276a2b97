/*
 * Fills the profile list with one RadioBtn per profile folder, stacked 60 units apart. Each button
 * is registered with the toggle group and wired to ClickButton, which sends the chosen name to the
 * Username object. The group then preselects the button whose GameObject name equals the saved
 * profileName preference.
 */
using UnityEngine;

public class profileListBox : MonoBehaviour {
	
	void Start () {
		
		string[] profiles = ProfileManager.GetProfilesList();
		
		float localpos = 0.0f;
		
		tk2dUIToggleButtonGroup toggleGroup = GetComponent<tk2dUIToggleButtonGroup>();
		
		int count = 0;
		foreach(string profile in profiles)
		{
	    GameObject profileButton = Instantiate(Resources.Load("Controls/RadioBtn")) as GameObject;
	    profileButton.transform.parent = transform;
		profileButton.transform.localPosition = new Vector3(0.0f,localpos,0.0f);
		profileButton.SendMessage("SetProfileName",profile);
		localpos -= 60.0f;
		count ++;
		}
		
		// The scroll area two parents up is sized at 60 per entry, so 12 profiles give 720; with
		// nine or fewer, its scrollbar is removed.
		if(count > 9)
		{
		//тут нужно расширить скроллер
		tk2dUIScrollableArea scrollableArea = transform.parent.parent.GetComponent<tk2dUIScrollableArea>();
		if(scrollableArea != null)
		{
		scrollableArea.ContentLength = 60*count;
		}
		}
		else
		{
		//тут нужно сделать скроллер невидимым
		tk2dUIScrollableArea scrollableArea = transform.parent.parent.GetComponent<tk2dUIScrollableArea>();
		if(scrollableArea != null)
		{
		tk2dUIScrollbar scrollbar = scrollableArea.scrollBar;
		DestroyObject(scrollbar.gameObject);
		scrollableArea.scrollBar = null;
		}
		}
		
		tk2dUIToggleButton[] buttons = GetComponentsInChildren<tk2dUIToggleButton>();
		toggleGroup.AddNewToggleButtons(buttons);	
		
		string selectedProfileName;

    		// profileButton renames each button's GameObject to its profile, and the loop below
    		// matches against that name; with no match, index 0 is selected.
    		selectedProfileName = PlayerPrefs.GetString("profileName", "Username");

		
		foreach(tk2dUIToggleButton button in buttons)
		{   
	    button.OnToggle += ClickButton;			
		}

		int index = 0;
		int selectedIndex = 0;
		
		foreach(tk2dUIToggleButton button in toggleGroup.ToggleBtns)
		{   
		if(button.name == selectedProfileName)
		selectedIndex = index; 
		index++;		
		}
		
		toggleGroup.SelectedIndex = selectedIndex;
		
		
		toggleGroup.Setup();
		
		// Only a stored empty name pushes the default selection to the Username display here.
		if(selectedProfileName == string.Empty)
		ClickButton(toggleGroup.SelectedToggleButton);			

	}
	
    void ClickButton(tk2dUIToggleButton control) {
     profileButton button = control.transform.GetComponent<profileButton>();
     GameObject NameGetter = GameObject.Find("Standalone/Profile/Username");
     if(NameGetter != null && button != null)
     {
     	NameGetter.SendMessage("UpdateName", button.profileName);	
     }
     
     
    }
	

}
