/*
 * Shows the current profile name on a text mesh. Start reads the "profileName" preference,
 * defaulting to "Username". An UpdateName call with a new name also stores that name. Both paths
 * pass the name to PreviewLabs.PlayerPrefs.UpdateProfile.
 */
using UnityEngine;

public class updateProfileName : MonoBehaviour {

	// Use this for initialization
	void Start () {
		UpdateName();
	}

    private void UpdateName(string profileName)
    {
        tk2dTextMesh mesh = GetComponent<tk2dTextMesh>();
        if (mesh != null)
        {
            mesh.text = profileName;
            mesh.Commit();
        }

        UnityEngine.PlayerPrefs.SetString("profileName", profileName);
        PreviewLabs.PlayerPrefs.UpdateProfile(profileName);
    }

    private void UpdateName()
    {
        string userName = UnityEngine.PlayerPrefs.GetString("profileName", "Username");

        tk2dTextMesh mesh = GetComponent<tk2dTextMesh>();
        if (mesh != null)
        {
            mesh.text = userName;
            mesh.Commit();
            
        }
        
        PreviewLabs.PlayerPrefs.UpdateProfile(userName);
    }
}
