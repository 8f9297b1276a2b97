/*
 * Draws an on-screen debug panel while show_menu is set. It shows FPS, shows StartButton and
 * buttonRestart in blue, has buttons that call TrialManager.SetFull or also unlock scenes, and
 * lists each name in scenes as a button that loads it.
 */
using UnityEngine;

public class DebugMenuEx : MonoBehaviour
{
	#region Fields (5)

	public string[] scenes;

	/// <summary>
	/// Nothing in this class changes it, so both control objects are shown in blue.
	/// </summary>
	private bool show_control_geometry = true;
	public bool show_path = false;

	public bool show_menu = true;

	public GameObject helpPrefab;

	private bool myEnable = true;

	#endregion Fields

	#region Methods (6)

	// Use this for initialization
	private void Start()
	{
		int helpDisabled = PlayerPrefs.GetInt("HelpDisabled", 0);
		if (helpDisabled == 0 && helpPrefab != null)
		{
			Instantiate(helpPrefab);
		}
	}

	// Update is called once per frame
	private void Update()
	{

	}

	private void OnGUI()
	{
		if (show_menu)
		{
            GUILayout.BeginArea(new Rect(100, 100, 1848, 1336));

            GUILayout.BeginVertical();

            // This is the last frame's rate only, so it jumps every frame.
            float fps = 1 / Time.deltaTime;
            GUILayout.Label("FPS = " + fps);

            // Both objects are looked up by name on every GUI event, and their renderers are used
            // without a null check.
            GameObject go = GameObject.Find("StartButton");
            if (show_control_geometry)
            {
                go.renderer.enabled = true;
                go.renderer.material.color = Color.blue;
            }
            else
            {
                go.renderer.enabled = false;
            }
            GameObject go2 = GameObject.Find("buttonRestart");
            if (show_control_geometry)
            {
                go2.renderer.enabled = true;
                go2.renderer.material.color = Color.blue;
            }
            else
            {
                go2.renderer.enabled = false;
            }

            if (GUILayout.Button("Set Full", GUILayout.Height(50), GUILayout.Width(300)))
            {
                TrialManager.SetFull();
            }

            if (GUILayout.Button("Open All", GUILayout.Height(50), GUILayout.Width(300)))
            {
                // Writes Scene1Enabled to Scene127Enabled as 1.
                for (int i = 1; i < 128; i++)
                    PreviewLabs.PlayerPrefs.SetInt("Scene" + i + "Enabled", 1);
                TrialManager.SetFull();
            }
		
            GUILayout.BeginHorizontal();
            GUILayout.BeginVertical();
            for (int i = 0; i < scenes.Length; i++)
            {
                // At i = 0 the empty first column is closed and a new one opened. Example: 30
                // scenes give columns of 24 and 6.
                if (i % 24 == 0)
                {
                    GUILayout.EndVertical();
                    GUILayout.BeginVertical();
                }

                string name = scenes[i];
                if (MyButton(name))
                {
                    Application.LoadLevel(name);
                }
            }
            GUILayout.EndVertical();
            GUILayout.EndHorizontal();
            GUILayout.EndVertical();
            GUILayout.EndArea();
        }
	}

	private bool MyButton(string name)
	{
		return GUILayout.Button(name, GUILayout.Height(50), GUILayout.Width(300));
	}

	private void OnButtonPressed()
	{
		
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
