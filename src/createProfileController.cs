/*
 * Drives the create-profile dialog. The OK button stays usable only while the typed name is
 * non-empty and unlike any existing or space-only profile name. On OK the dialog creates the
 * profile folder, pushes the name to the Username object and closes itself.
 */
using UnityEngine;

public class createProfileController : MonoBehaviour {
	public tk2dUIItem okButton;
	public tk2dUIItem cancelButton;
	
	public tk2dSprite okDisabled;
	public tk2dSprite cancelDisabled;
	public tk2dUITextInput editBox;
	
	private string[] profiles;
	
	void Start()
	{
	// The list is lowercased once here, and TextChange lowercases the input, so an existing "Hero"
	// also blocks "HERO".
	profiles = ProfileManager.GetLowerForbiddenProfiles();
	// Running the check once here sets the OK state for the prefilled text before any edit.
	TextChange(editBox);	
	}
	
	void OnEnable()
	{
		okButton.OnClick += OKButton;
		cancelButton.OnClick += CancelButton;
		editBox.OnTextChange += TextChange;
		editBox.InputSelected();
	}
	
	void OnDisable()
	{
		okButton.OnClick -= OKButton;
		cancelButton.OnClick -= CancelButton;
		editBox.OnTextChange -= TextChange;
	}
	
	void OKButton()
	{
		ProfileManager.CreateProfile(editBox.Text);
		
        GameObject NameGetter = GameObject.Find("Standalone/Profile/Username");
        
        if(NameGetter != null)
        {
        	NameGetter.SendMessage("UpdateName", editBox.Text);	
        }
        

		DestroyObject(gameObject);	
	}
	
	void CancelButton()
	{
		DestroyObject(gameObject);
	}
	
	void SetProfile(string a_profileName)
	{
		editBox.Text = a_profileName;
	}
	
	private void TextChange(tk2dUITextInput textInput)
	{
	if(textInput.Text == string.Empty)
	 {
	 OKEnable(false);
	 return;
	 }
	 
	 for(int i = 0; i < profiles.Length; i++)
	 {
	  if(profiles[i] == textInput.Text.ToLower())
	  {
	   OKEnable(false);
	   return;
	  } 
	 }
	 
	 OKEnable(true);
	}
	
	/// <summary>
	/// Swaps the live button with its disabled sprite, so exactly one of the two is shown.
	/// </summary>
	public void OKEnable(bool a_value)
	{
	okButton.gameObject.SetActive(a_value);
	okDisabled.gameObject.SetActive(!a_value);
	}
	
	public void CancelEnable(bool a_value)
	{
	cancelButton.gameObject.SetActive(a_value);
	cancelDisabled.gameObject.SetActive(!a_value);
	}
}
