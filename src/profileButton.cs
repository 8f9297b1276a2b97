/*
 * One profile entry: SetProfileName, sent right after instantiation, stores the name and renames
 * the GameObject, and Start then shows the name in both text meshes.
 */
using UnityEngine;

public class profileButton : MonoBehaviour {

	public tk2dTextMesh textOut;
	public tk2dTextMesh textOver;
	public string profileName = "test";
	void Start () {
		textOut.text = profileName;
		textOut.Commit();
		
		textOver.text = profileName;
		textOver.Commit();
	}
	
	void SetProfileName(string a_value)
	{
	profileName = a_value;
	this.name = profileName;
	}
	

	

}
