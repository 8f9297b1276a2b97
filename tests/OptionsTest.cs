/*
 * Exercises the PC options menu, the help panel and the pause object in one simulated player. Each
 * test builds only the objects it needs with the GameTest helpers. Assertions always follow a Host
 * Frame or Run call, because the behaviours act only during the updates those calls drive.
 * Settings are checked in two places: in live objects such as SoundManager and Screen, and in the
 * values stored in PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class OptionsTest : GameTest
{
	static GameObject Menu() => GameObject.Find("PCOptionsMenu(Clone)");

	[Fact]
	public void EscapeOpensTheOptionsWhichSetTheMusicVolume()
	{
		// The restart button is tagged Button and made active before the first frame. Opening the
		// menu is expected to clear its myEnable flag, and closing the menu is expected to set the
		// flag again.
		var restart = Make("buttonRestart", default, typeof(buttonRestart));
		restart.tag = "Button";
		restart.SetActive(true);
		new GameObject("DebugMenu").AddComponent<DebugMenu>();
		Host.Frame();
		Host.KeyUp(KeyCode.Escape);
		// The menu is looked up only after 2/60 s of simulated time, not straight after the key is
		// released.
		Host.Run(2 / 60f);
		Assert.NotNull(Menu());
		Assert.False(Field<bool>(restart.GetComponent<buttonRestart>(), "myEnable"));

		// Dragging the Music scrollbar to 0.3 has to reach both the running SoundManager volume
		// and the stored MusicVolume preference.
		Host.Drag(Menu().transform.FindChild("Music").GetComponent<tk2dUIScrollbar>(), 0.3f);
		Assert.Equal(0.3f, SoundManager.GetInstance().GetMusicVolume());
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("MusicVolume"));

		Host.KeyUp(KeyCode.Escape);
		Host.Frame();
		Assert.Null(Menu());
		Assert.True(Field<bool>(restart.GetComponent<buttonRestart>(), "myEnable"));
	}

	[Fact]
	public void TheTogglesSetFullscreenAndHelp()
	{
		// The screen starts fullscreen at 1920x1080. The first Fullscreen click drops to a
		// 1024x768 window, and the second click restores the display size.
		Host.SetScreen(1920, 1080, true, 1920, 1080);
		Object.Instantiate(Resources.Load("Controls/PCOptionsMenu"));
		Host.Frame();
		Assert.Equal(0, PlayerPrefs.GetInt("HelpDisabled", 0));
		Assert.NotNull(tk2dUIManager.Instance);
		GameObject fullscreen = Menu().transform.FindChild("Fullscreen").gameObject, help = Menu().transform.FindChild("Help").gameObject;
		Host.Click(fullscreen);
		Assert.Equal((1024, 768, false), (Screen.width, Screen.height, Screen.fullScreen));
		Host.Click(fullscreen);
		Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));
		Host.Click(help);
		Assert.Equal(1, PlayerPrefs.GetInt("HelpDisabled"));
		Host.Click(help);
		Assert.Equal(0, PlayerPrefs.GetInt("HelpDisabled"));

		Host.Click(Menu().transform.FindChild("Close").gameObject);
		Host.Frame();
		Assert.Null(Menu());

		// At a 1024x600 screen the menu is expected to leave out its Fullscreen toggle entirely.
		Host.SetScreen(1024, 600, true, 1024, 600);
		Object.Instantiate(Resources.Load("Controls/PCOptionsMenu"));
		Host.Frame();
		Assert.Null(Menu().transform.FindChild("Fullscreen"));
	}

	[Fact]
	public void TheHelpPanelShowsUntilItIsDisabled()
	{
		var panel = new GameObject("HelpNotepad");
		var close = new GameObject("buttonCloseHelp");
		close.transform.parent = panel.transform;
		close.AddComponent<buttonCloseHelp>();
		var menu = Make("DebugMenu", default, typeof(DebugMenu));
		menu.GetComponent<DebugMenu>().helpPrefab = panel;
		menu.SetActive(true);
		Host.Frame();
		GameObject shown = GameObject.Find("HelpNotepad(Clone)");
		// Pressing the close button on the cloned panel must remove the clone by the next frame.
		shown.transform.FindChild("buttonCloseHelp").SendMessage("OnButtonPressed");
		Host.Frame();
		Assert.Null(GameObject.Find("HelpNotepad(Clone)"));

		var disable = new GameObject("buttonHelpDisable");
		disable.AddComponent<tk2dSprite>();
		disable.AddComponent<buttonDisableHelp>();
		var icon = new GameObject("buttonHelp");
		icon.AddComponent<MeshRenderer>();
		icon.AddComponent<buttonHelp>();
		// HelpDisabled is still 0 here, and the help icon's renderer is expected to stay hidden
		// after a frame.
		Host.Frame();
		Assert.False(icon.renderer.enabled);
		disable.SendMessage("OnButtonPressed");
		Assert.Equal(1, PlayerPrefs.GetInt("HelpDisabled"));
		var sprite = disable.GetComponent<tk2dSprite>();
		Assert.Equal(sprite.GetSpriteIdByName("X"), sprite.spriteId);
		disable.SendMessage("OnButtonPressed");
		Assert.Equal(0, PlayerPrefs.GetInt("HelpDisabled"));
		Assert.Equal(sprite.GetSpriteIdByName("V"), sprite.spriteId);
		// Pressing the help icon shows its renderer and also stores HelpDisabled as 1.
		icon.SendMessage("OnButtonPressed");
		Assert.True(icon.renderer.enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("HelpDisabled"));
		PlayerPrefs.SetInt("HelpDisabled", 1);

		// A fresh DebugMenu that starts with HelpDisabled at 1 must not instantiate the help
		// panel.
		menu = Make("DebugMenu", default, typeof(DebugMenu));
		menu.GetComponent<DebugMenu>().helpPrefab = panel;
		menu.SetActive(true);
		Host.Frame();
		Assert.Null(GameObject.Find("HelpNotepad(Clone)"));
	}

	[Fact]
	public void APauseStopsTimeUntilItIsGone()
	{
		// The pause object sets timeScale to 0 on its first frame. A restart requested during the
		// pause waits: no level loads in 3 s of paused time. Scene4 reloads only after the pause
		// is destroyed and about 2 s of normal time pass.
		Application.LoadLevel("Scene4");
		Host.Frame();
		int loads = 0;
		Host.LevelLoaded = level => loads++;
		var restart = new GameObject("buttonRestart").AddComponent<buttonRestart>();
		var pause = new GameObject("Pause").AddComponent<autoPause>();
		Host.Frame();
		Assert.Equal(0f, Time.timeScale);
		restart.SendMessage("OnButtonPressed2");
		Host.Run(3);
		Assert.Equal(0, loads);
		Object.Destroy(pause.gameObject);
		Host.Frame();
		Assert.Equal(1f, Time.timeScale);
		Host.Run(2.1f);
		Assert.Equal(1, loads);
		Assert.Equal("Scene4", Application.loadedLevelName);
	}
}
