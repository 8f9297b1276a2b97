/*
 * Covers trial licensing and small utility scripts. These include the site link read from a data
 * file, the on-screen debug menu and console, buttons that stay or go depending on the trial, and
 * single-purpose buttons for quitting, rating, plugin messages and touch raycasts. IMGUI output is
 * checked through Host.Labels, and on-screen buttons are clicked by caption with
 * Host.ClickCaption. Trial state is checked through TrialManager.IsTrial before and after SetFull,
 * Restart and a profile switch.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TrialAndToolsTest : GameTest
{
	[Fact]
	public void TheSiteLinkOpensTheAddressFromItsFile()
	{
		// The link's okButton is its own tk2dUIItem, so clicking the object opens the address read
		// at start, which shows up as an OpenURL entry in the log. Once Host.DataPath points at
		// the test's folder, a new link destroys itself within 2/60 s.
		var link = Make("Site", default, typeof(tk2dUIItem), typeof(ButtonOpenURL));
		link.GetComponent<ButtonOpenURL>().okButton = link.GetComponent<tk2dUIItem>();
		link.SetActive(true);
		Host.Frame();
		Host.Click(link);
		Assert.Contains("OpenURL http://example.com", Host.Log);

		Host.DataPath = folder;
		link = Make("Site", default, typeof(tk2dUIItem), typeof(ButtonOpenURL));
		link.GetComponent<ButtonOpenURL>().okButton = link.GetComponent<tk2dUIItem>();
		link.SetActive(true);
		Host.Run(2 / 60f);
		Assert.True(link == null);
	}

	[Fact]
	public void TheDebugMenuOpensAllLevelsAndLoadsScenes()
	{
		// The menu draws an FPS label, and its Open All caption ends trial mode.
		new GameObject("StartButton").AddComponent<MeshRenderer>();
		new GameObject("buttonRestart").AddComponent<MeshRenderer>();
		var menu = Make("Debug", default, typeof(DebugMenuEx));
		menu.GetComponent<DebugMenuEx>().scenes = new[] { "Scene1", "Scene2" };
		menu.SetActive(true);
		Host.Frame();
		Assert.Contains(Host.Labels, l => l.StartsWith("FPS = "));
		Assert.True(TrialManager.IsTrial());
		Host.ClickCaption("Open All");
		Host.Frame();
		Assert.False(TrialManager.IsTrial());
		// With all levels open, pressing the level button for Scene127 loads that scene.
		var level = Make("buttonLevel127", default, typeof(tk2dSprite), typeof(buttonLevel));
		level.GetComponent<buttonLevel>().levelName = "Scene127";
		level.SetActive(true);
		Host.Frame();
		level.SendMessage("OnButtonPressed");
		Host.Frame();
		Assert.Equal("Scene127", Application.loadedLevelName);

		new GameObject("StartButton").AddComponent<MeshRenderer>();
		new GameObject("buttonRestart").AddComponent<MeshRenderer>();
		// A second debug menu offers the given scene names as captions, and clicking Scene2 loads
		// it.
		new GameObject("Debug").AddComponent<DebugMenuEx>().scenes = new[] { "Scene1", "Scene2" };
		Host.Frame();
		Host.ClickCaption("Scene2");
		Host.Frame();
		Assert.Equal("Scene2", Application.loadedLevelName);
	}

	[Fact]
	public void TheConsoleListsTheLogUntilCleared()
	{
		new GameObject("Console").AddComponent<MyConsole>();
		Host.Frame();
		Assert.Empty(Host.Labels);
		// Three simultaneous touches show the console with a hi console line. Send command adds a
		// line, and Clear empties the labels after two frames. After four touches, a later
		// Debug.Log still draws no labels.
		Host.Touches(new Touch(0, default, TouchPhase.Began), new Touch(1, default, TouchPhase.Began), new Touch(2, default, TouchPhase.Began));
		Host.Frame();
		Assert.Contains("hi console\n", Host.Labels);
		Host.ClickCaption("Send command");
		Host.Frame();
		Assert.Contains("testComand\n", Host.Labels);
		Host.ClickCaption("Clear");
		Host.Frame();
		Host.Frame();
		Assert.Empty(Host.Labels);
		Host.Touches(Enumerable.Range(0, 4).Select(i => new Touch(i, default, TouchPhase.Began)).ToArray());
		Host.Frame();
		Debug.Log("after");
		Host.Frame();
		Assert.Empty(Host.Labels);
	}

	[Fact]
	public void TheTrialDecidesWhichButtonsStay()
	{
		// In trial mode the first two buttons stay and the Bottom ones are removed. A full licence
		// after Restart reverses this.
		Assert.True(TrialManager.IsTrial());
		string[] names = { "buttonGift", "buttonRateMyApp", "buttonGiftBottom", "buttonRateMyAppBottom" };
		foreach (var n in names) new GameObject(n);
		new GameObject("Gifts").AddComponent<giftSelector>();
		Host.Frame();
		Assert.Equal(names.Take(2), names.Where(n => GameObject.Find(n) != null));

		TrialManager.SetFull();
		Restart();
		Assert.False(TrialManager.IsTrial());
		foreach (var n in names) new GameObject(n);
		new GameObject("Gifts").AddComponent<giftSelector>();
		Host.Frame();
		Assert.Equal(names.Skip(2), names.Where(n => GameObject.Find(n) != null));

		// After switching to a new profile and clearing userId, IsTrial is true again.
		ProfileManager.CreateProfile("other");
		PreviewLabs.PlayerPrefs.UpdateProfile("other");
		TrialManager.userId = string.Empty;
		Assert.True(TrialManager.IsTrial());
	}

	[Fact]
	public void SmallButtonsDoWhatTheySay()
	{
		var quit = new GameObject("buttonExit").AddComponent<buttonExit>();
		quit.SendMessage("OnButtonPressed");
		Assert.True(Host.Quitted);

		// After one frame with rateMyAppInit present, the objects carrying these three components
		// are gone and a review request is logged.
		var gone = new[] { typeof(buttonRateMyApp), typeof(buttonSponsorPay), typeof(testTrial) }
			.Select(t => new GameObject(t.Name).AddComponent(t).gameObject).ToArray();
		new GameObject("Rate").AddComponent<rateMyAppInit>();
		Host.Frame();
		Assert.All(gone, g => Assert.True(g == null));
		Assert.Contains(Host.Log, l => l.StartsWith("Review requested"));

		// Pressing send delivers its message to the object named PluginManager, and the first
		// press disables it. A press straight after SetEnabled leaves it enabled. A press 5.1 s
		// later disables it again.
		var plugin = new GameObject("PluginManager").AddComponent<buttonRestart>();
		var send = new GameObject("buttonSend").AddComponent<buttonSenMessageToPlugin>();
		send.message = "SetDisabled";
		Host.Frame();
		send.SendMessage("OnButtonPressed");
		Assert.False(Field<bool>(plugin, "myEnable"));
		plugin.SendMessage("SetEnabled");
		send.SendMessage("OnButtonPressed");
		Assert.True(Field<bool>(plugin, "myEnable"));
		Host.Run(5.1f);
		send.SendMessage("OnButtonPressed");
		Assert.False(Field<bool>(plugin, "myEnable"));

		// A touch at (10, 10) goes through the main camera at z -10, hits the 100x100 cube and
		// logs Cube Touched.
		var cam = new GameObject("Camera") { tag = "MainCamera" };
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		new GameObject("Cube").AddComponent<BoxCollider>().size = new Vector3(100, 100, 10);
		new GameObject("More").AddComponent<NewBehaviourScript>();
		Host.Frame();
		Host.Touches(new Touch(0, new Vector2(10, 10), TouchPhase.Began));
		Host.Frame();
		Assert.Contains("Cube Touched", Host.Log);
	}
}
