/*
 * Checks the start-up flow: splash logos, the guard against a second running copy, platform
 * selection from the screen size, window size, per-level setup and platform filtering, and the
 * sliding logo with camera fades. The Scene helper appends a builder to Host.LevelLoaded that
 * fires only for one level name. Several levels can therefore be given contents in one test
 * without replacing each other's hooks.
 */
using UnityEngine;
using Xunit;

public class StartUpTest : GameTest
{
	static void Scene(string level, System.Action build) => Host.LevelLoaded += name => { if (name == level) build(); };

	[Fact]
	public void TheSplashLogoFadesInAndOutThenTheGameGoesOn()
	{
		// The logo is at full alpha by 1 s and fading by 3.3 s. DreamDalePC loads between 3.3 s
		// and 3.8 s. On a second visit, a press at 0.5 s skips straight to it.
		Scene("LogosPC", () => new GameObject("Logos").AddComponent<AlphaManager>().gameObject.AddComponent<logoAnimate>());
		Application.LoadLevel("LogosPC");
		Host.Frame();
		Host.Run(1);
		var logo = GameObject.Find("Logo0").GetComponent<tk2dSprite>();
		Assert.Equal(1f, logo.color.a);
		Host.Run(2.3f);
		Assert.True(logo.color.a < 1);
		Assert.Equal("LogosPC", Application.loadedLevelName);
		Host.Run(0.5f);
		Assert.Equal("DreamDalePC", Application.loadedLevelName);

		Application.LoadLevel("LogosPC");
		Host.Run(0.5f);
		Host.Press(new Vector3(500, 500));
		Host.Frame();
		Assert.Equal("DreamDalePC", Application.loadedLevelName);
	}

	[Fact]
	public void AnotherRunningCopyGetsAMessageBoxInsteadOfTheLogos()
	{
		// Here a message box appears in place of any level load, and pressing anywhere quits.
		var boot = Make("PluginManager", default, typeof(setUp), typeof(PluginInit));
		boot.SetActive(true);
		Host.Run(0.1f);
		Assert.NotNull(GameObject.Find("MessageBox(Clone)"));
		Assert.Equal(string.Empty, Application.loadedLevelName);
		Host.Press(Vector3.zero);
		Host.Frame();
		Assert.True(Host.Quitted);
	}

	[Fact]
	public void TheScreenPicksThePlatformAndKeepsTheWindowSize()
	{
		// A 2048x1536 screen selects the 4x platform. A 1024x800 window on a 1920x1080 display
		// selects 2x.
		Host.SetScreen(2048, 1536, true, 2048, 1536);
		new GameObject("setUp").AddComponent<setUp>();
		Assert.Equal("4x", tk2dSystem.CurrentPlatform);
		Host.SetScreen(1024, 800, false, 1920, 1080);
		new GameObject("setUp").AddComponent<setUp>();
		Assert.Equal("2x", tk2dSystem.CurrentPlatform);

		Restart();
		Host.SetScreen(1920, 1080, true, 1920, 1080);
		new GameObject("setUp").AddComponent<setUp>();
		Host.Frame();
		// Leaving fullscreen gives a 1024x768 window, and returning to fullscreen restores the
		// display's 1920x1080.
		Screen.fullScreen = false;
		Host.Frame();
		Assert.Equal((1024, 768, false), (Screen.width, Screen.height, Screen.fullScreen));
		Screen.fullScreen = true;
		Host.Frame();
		Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));
	}

	[Fact]
	public void LevelsGetTheirSidesAndLoseOtherPlatformsObjects()
	{
		Scene("Scene3", () => new GameObject("Board"));
		Scene("MainMenu", () => new GameObject("BG"));
		Scene("Stage1", () => { new GameObject("Standalone"); new GameObject("iOS"); new GameObject("Android"); });
		// With the platform set to Android, Stage1 keeps only its Android object. Scene3 gains
		// board sides, and MainMenu gains a nested BG.
		Host.Platform = RuntimePlatform.Android;
		new GameObject("Rescaler").AddComponent<iPhoneRescaler>();
		new GameObject("Selector").AddComponent<platformSpecificSelector>();
		Host.Frame();

		Application.LoadLevel("Scene3");
		Host.Frame();
		Assert.NotNull(GameObject.Find("BoardSides(Clone)"));
		Application.LoadLevel("MainMenu");
		Host.Frame();
		Assert.NotNull(GameObject.Find("BG/BG"));
		Application.LoadLevel("Stage1");
		Host.Run(2 / 60f);
		Assert.Null(GameObject.Find("Standalone"));
		Assert.Null(GameObject.Find("iOS"));
		Assert.NotNull(GameObject.Find("Android"));
	}

	[Fact]
	public void TheLogoSlidesAwayAndTheMenuFollows()
	{
		var slide = new GameObject("Logo");
		slide.transform.position = new Vector3(1024, 768);
		slide.AddComponent<logo>();
		int fades = 0;
		new GameObject("Camera").AddComponent<CameraScript>().fadeCompleteDelegate = () => fades++;
		// After 4.6 s the logo has moved from x 1024 to -1476, which is 2500 units left, and one
		// fade has completed. MainMenu loads within a further 1.1 s.
		Host.Run(4.6f);
		Assert.Equal(-1476, slide.transform.position.x, 1);
		Assert.Equal(1, fades);
		Host.Run(1.1f);
		Assert.Equal("MainMenu", Application.loadedLevelName);

		Restart();
		// The clear component loads MainMenu on its first frame.
		new GameObject("clear").AddComponent<clear>();
		Host.Frame();
		Assert.Equal("MainMenu", Application.loadedLevelName);

		var fader = new GameObject("Camera").AddComponent<CameraScript>();
		fader.fadeCompleteDelegate = () => fades++;
		Host.Frame();
		// FadeIn is called after the camera's first frame. Its delegate fires within 2 s, raising
		// the shared counter from 1 to 2.
		fader.FadeIn();
		Host.Run(2);
		Assert.Equal(2, fades);
	}
}
