/*
 * Shows the help prefab at start unless the HelpDisabled preference is nonzero. Escape and
 * OnButtonPressed open the Controls/PCOptionsMenu resource.
 */
using UnityEngine;

public class DebugMenu : MonoBehaviour
{
	#region Fields (3)

	public GameObject helpPrefab;

	private bool myEnable = true;

	#endregion Fields

	#region Methods (4)

	// Use this for initialization
	private void Start()
	{
		// A missing key reads as 0, so help shows by default.
		int helpDisabled = PlayerPrefs.GetInt("HelpDisabled", 0);
		if (helpDisabled == 0 && helpPrefab != null)
		{
			Instantiate(helpPrefab);
		}
	}

	// Update is called once per frame
	private void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			GameObject[] profiles = GameObject.FindGameObjectsWithTag("Profile");
			// Escape closes the first Profile-tagged object if one exists and opens the menu
			// otherwise.
			if (profiles.Length > 0)
			{
				DestroyObject(profiles[0]);
				return;
			}

			Object.Instantiate(Resources.Load("Controls/PCOptionsMenu"));
		}
	}

	private void OnButtonPressed()
	{
		// When disabled by SetDisabled, the button message does nothing.
		if (myEnable)
		{
			GameObject[] profiles = GameObject.FindGameObjectsWithTag("Profile");
			if (profiles.Length > 0)
			{
				//Уже есть меню, ничего не делаем.
				return;
			}

			Object.Instantiate(Resources.Load("Controls/PCOptionsMenu"));
		}
	}

	private void SetDisabled()
	{
		myEnable = false;
	}

	private void SetEnabled()
	{
		myEnable = true;
	}

	#endregion Methods
}
