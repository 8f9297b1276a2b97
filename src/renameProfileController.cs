/*
 * Runs the rename-profile dialog. A SetProfile message fills the edit box and remembers the old
 * name. Each text change enables OK only for a non-empty name that is not in the forbidden
 * lowercase list. OK renames through ProfileManager, updates the on-screen username and replaces
 * this dialog with a new SelectProfile dialog, and Cancel does the same replacement without
 * renaming.
 */
using UnityEngine;




public class renameProfileController : MonoBehaviour
{
    public tk2dUIItem okButton;
    public tk2dUIItem cancelButton;
    public tk2dSprite okDisabled;
    public tk2dSprite cancelDisabled;
    public tk2dUITextInput editBox;

    private string[] profiles;
    private string oldName;

    void Start()
    {
        // Start runs after OnEnable, so this first TextChange call sets OK's state once the
        // forbidden list has been loaded.
        profiles = ProfileManager.GetLowerForbiddenProfiles();
        TextChange(editBox);
    }

    private void OnEnable()
    {
        okButton.OnClick += OKButton;
        cancelButton.OnClick += CancelButton;
        editBox.OnTextChange += TextChange;
        editBox.InputSelected();
    }

    private void OnDisable()
    {
        // The handlers are removed again on disable, so a disabled or destroyed dialog no longer
        // reacts to clicks or typing.
        okButton.OnClick -= OKButton;
        cancelButton.OnClick -= CancelButton;
        editBox.OnTextChange -= TextChange;
    }

    private void OKButton()
    {
        ProfileManager.RenameProfile(oldName, editBox.Text);

        GameObject obj = GameObject.Find("Standalone/Profile/Username");
        if (obj != null)
        {
            obj.SendMessage("UpdateName", editBox.Text);
        }

        DestroyObject(gameObject);
        Instantiate(Resources.Load("Controls/SelectProfile"));
    }

    private void CancelButton()
    {
        DestroyObject(gameObject);
        Instantiate(Resources.Load("Controls/SelectProfile"));
    }

    private void SetProfile(string a_profileName)
    {
        editBox.Text = a_profileName;
        oldName = a_profileName;
    }

    private void TextChange(tk2dUITextInput textInput)
    {
        if (textInput.Text == string.Empty)
        {
            OKEnable(false);
            return;
        }
        foreach (string s in profiles)
        {
            // Only the typed text is lowercased. For example, "Bob" is rejected when "bob" is in
            // the list.
            if (s == textInput.Text.ToLower())
            {
                OKEnable(false);
                return;
            }
        }
        OKEnable(true);
    }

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
