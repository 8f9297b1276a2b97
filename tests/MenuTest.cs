/*
 * Tests the menu screens. Level buttons are hit by a press through the camera and show their lock
 * and results from saved preferences. Totals and keys decide which stages and prize levels open.
 * The stage slider snaps, the start button slides the menu out, and navigation buttons fade out,
 * wait while a Profile-tagged object exists, and open a prefab once. Each case builds objects
 * inactive, fills their fields, activates them and runs frames or seconds through Host, then
 * checks loadedLevelName, sprite ids, texts and positions.
 */
using UnityEngine;
using Xunit;

public class MenuTest : GameTest
{
	static void Camera()
	{
		var cam = new GameObject("Camera");
		// The camera stands 10 in front of the buttons at z 0, so presses are cast from it onto
		// their colliders.
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<tk2dCamera>();
	}

	static GameObject Level(string level, Vector3 at)
	{
		// The button is named from the level, so Scene3 gives buttonLevel3. Its 100 by 100
		// collider is what a press has to hit.
		var go = Make("buttonLevel" + level.Replace("Scene", ""), at, typeof(tk2dSprite), typeof(BoxCollider), typeof(buttonLevel));
		go.GetComponent<BoxCollider>().size = new Vector3(100, 100, 10);
		go.GetComponent<buttonLevel>().levelName = level;
		// The Number, Kubok and Almaz children are what the button fills in or removes.
		foreach (var part in new[] { "Number", "Kubok", "Almaz" })
		{
			var child = new GameObject(part);
			child.transform.parent = go.transform;
			child.AddComponent<tk2dSprite>();
			if (part == "Number") child.AddComponent<tk2dTextMesh>();
		}
		go.SetActive(true);
		return go;
	}

	/// <summary>
	/// Unlike the base helper, this places the child at the world origin, whatever the parent's
	/// position.
	/// </summary>
	static GameObject Child(GameObject parent, string name, params System.Type[] components)
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		foreach (var t in components) go.AddComponent(t);
		return go;
	}

	[Fact]
	public void AClickOnALevelButtonLoadsThatLevel()
	{
		Camera();
		new GameObject("TouchManager").AddComponent<MenuTouchManager>();
		// Only levels with an Enabled value of 1 are open.
		PreviewLabs.PlayerPrefs.SetInt("Scene3Enabled", 1);
		Level("Scene3", new Vector3(300, 300));
		Host.Frame();
		// A press at (600, 600) lies far outside the 100-wide button at (300, 300), so no level
		// loads.
		Host.Press(new Vector3(600, 600));
		Host.Frame();
		Assert.Equal(string.Empty, Application.loadedLevelName);

		// While an object tagged Profile exists, a press on the button is ignored.
		var dialog = new GameObject("Dialog") { tag = "Profile" };
		Host.Press(new Vector3(300, 300));
		Host.Frame();
		Assert.Equal(string.Empty, Application.loadedLevelName);

		Object.Destroy(dialog);
		Host.Frame();
		Host.Press(new Vector3(300, 300));
		Host.Frame();
		// Once that object is destroyed and a frame has passed, the same press loads Scene3.
		Assert.Equal("Scene3", Application.loadedLevelName);
	}

	[Fact]
	public void LevelButtonsShowLockAndResults()
	{
		PreviewLabs.PlayerPrefs.SetInt("Scene3Enabled", 1);
		PreviewLabs.PlayerPrefs.SetInt("Scene3Kubok", 2);
		PreviewLabs.PlayerPrefs.SetInt("Scene3Almaz", 3);
		// Scene2 has no Enabled value, so it stays closed.
		GameObject closed = Level("Scene2", Vector3.zero), open = Level("Scene3", Vector3.zero);
		Host.Frame();
		var sprite = closed.GetComponent<tk2dSprite>();
		// Every sprite here uses the shared default collection, so an id asked for through one
		// sprite matches the id another sprite was given for the same name.
		Assert.Equal(sprite.GetSpriteIdByName("slClosedBG"), sprite.spriteId);
		// A closed level loses its Number child, and pressing it loads nothing.
		Assert.Null(closed.transform.FindChild("Number"));
		closed.SendMessage("OnButtonPressed");
		Host.Frame();
		Assert.Equal(string.Empty, Application.loadedLevelName);

		// The open level shows its number, the cup sprite for its Kubok value of 2 and the diamond
		// sprite for its Almaz value of 3.
		Assert.Equal("3", open.transform.FindChild("Number").GetComponent<tk2dTextMesh>().text);
		Assert.Equal(sprite.GetSpriteIdByName("slKubok2"), open.transform.FindChild("Kubok").GetComponent<tk2dSprite>().spriteId);
		Assert.Equal(sprite.GetSpriteIdByName("slAlmaz3"), open.transform.FindChild("Almaz").GetComponent<tk2dSprite>().spriteId);
		open.SendMessage("OnButtonPressed");
		Host.Frame();
		Assert.Equal("Scene3", Application.loadedLevelName);
	}

	[Fact]
	public void TotalsAndKeysDecideWhatIsOpen()
	{
		int[] almaz = { 3, 2, 0 }, kubok = { 1, 2, 1 };
		for (int i = 0; i < 3; i++)
		{
			PreviewLabs.PlayerPrefs.SetInt("Scene" + (i + 1) + "Almaz", almaz[i]);
			PreviewLabs.PlayerPrefs.SetInt("Scene" + (i + 1) + "Kubok", kubok[i]);
		}
		// The keys total and each level's saved Almaz and Kubok values feed the counters.
		PreviewLabs.PlayerPrefs.SetInt("Keys", 3);
		var collected = Make("Collected", default, typeof(menuTotalCounter));
		collected.GetComponent<menuTotalCounter>().formatAlmaz = "{0}";
		collected.GetComponent<menuTotalCounter>().formatKubok = "{0}";
		foreach (var text in new[] { "textAlmazCount", "textKubokCount", "textKeysCount" })
			Child(collected, text, typeof(tk2dTextMesh), typeof(menuText));
		collected.SetActive(true);

		var stage = Make("Stage2", default, typeof(menuNavigate), typeof(stageEnabler));
		stage.GetComponent<stageEnabler>().needKeys = 5;
		foreach (var part in new[] { "StageDisabled", "StageEnabled" }) Child(stage, part, typeof(MeshRenderer), typeof(BoxCollider));
		Child(stage.transform.FindChild("StageDisabled").gameObject, "textKeysNeed", typeof(tk2dTextMesh), typeof(menuText));
		stage.SetActive(true);

		var prize = Make("Prize", default, typeof(prizeLevel));
		prize.GetComponent<prizeLevel>().levelName = "Scene3";
		Child(prize, "Opened");
		Child(prize, "Closed");
		prize.SetActive(true);
		Host.Run(2 / 60f);

		string Text(string path) => collected.transform.FindChild(path).GetComponent<tk2dTextMesh>().text;
		// "5" matches the Almaz values 3 + 2 + 0. Keys are shown as x3.
		Assert.Equal(("5", "2", "x3"), (Text("textAlmazCount"), Text("textKubokCount"), Text("textKeysCount")));
		// With 3 keys against the 5 needed, the disabled stage shows and its text reads x5. Its
		// navigation is sent to GetKeys instead of the stage.
		Assert.True(stage.transform.FindChild("StageDisabled").renderer.enabled);
		Assert.False(stage.transform.FindChild("StageEnabled").renderer.enabled);
		Assert.Equal("x5", stage.transform.FindChild("StageDisabled/textKeysNeed").GetComponent<tk2dTextMesh>().text);
		Assert.Equal("GetKeys", stage.GetComponent<menuNavigate>().sceneName);
		// Scene3 is not open, so the prize's Opened child is removed and Closed stays.
		Assert.Null(prize.transform.FindChild("Opened"));
		Assert.NotNull(prize.transform.FindChild("Closed"));
	}

	[Fact]
	public void TheStageSliderSnapsToTheNextStageOnTheDragSide()
	{
		var slider = Make("sliderStages", new Vector3(1024, 768), typeof(sliderSelectStage));
		var pages = new GameObject("Pages").AddComponent<pageController>();
		slider.GetComponent<sliderSelectStage>().pageController = pages.gameObject;
		for (int i = 0; i < 3; i++)
		{
			// Stages sit 600 apart, with Stage1 at the slider's centre x of 1024.
			Child(slider, "Stage" + (i + 1)).transform.position = new Vector3(1024 + 600 * i, 768);
			Child(pages.gameObject, "Stage" + (i + 1), typeof(tk2dSprite));
		}
		var icon = slider.transform.FindChild("Stage3").gameObject.AddComponent<sliderIconScaler>();
		slider.SetActive(true);
		Host.Frame();
		// A slide of 1200 to the left, twice the spacing, is followed by the end of a drag 300 to
		// the right.
		slider.SendMessage("OnSlide", new Vector2(-1200, 0));
		slider.GetComponent<sliderSelectStage>().OnEnded(new Vector2(300, 0));
		Host.Run(2);
		// The slider snaps back one stage on the drag's side, so after 2 s Stage2 is centred at
		// 1024.
		Assert.Equal(1024, slider.transform.FindChild("Stage2").position.x, 2);
		var marked = pages.transform.FindChild("Stage2").GetComponent<tk2dSprite>();
		// The page marker for the centred stage shows the BallInHole sprite.
		Assert.Equal(marked.GetSpriteIdByName("BallInHole"), marked.spriteId);
		// The Stage3 icon, now off centre, is shrunk below full size.
		Assert.True(icon.transform.localScale.x < 1);
	}

	[Fact]
	public void TheStartButtonSlidesTheMenuAwayBeforeTheStages()
	{
		var piece = Make("Title", new Vector3(1024, 1000), typeof(tk2dSprite), typeof(slideObject));
		piece.SetActive(true);
		var start = new GameObject("buttonStart").AddComponent<buttonStart>();
		Host.Frame();
		start.SendMessage("OnButtonPressed");
		Host.Run(0.3f);
		// At 0.3 s the title has moved up and begun to fade, and no level has loaded yet.
		Assert.True(piece.transform.position.y > 1000);
		Assert.True(piece.GetComponent<tk2dSprite>().color.a < 1);
		Assert.Equal(string.Empty, Application.loadedLevelName);
		Host.Run(0.1f);
		// SelectStage loads between 0.3 and 0.4 s after the press.
		Assert.Equal("SelectStage", Application.loadedLevelName);
	}

	[Fact]
	public void NavigationGoesThroughTheFadeAndWaitsForDialogs()
	{
		new GameObject("Fader").AddComponent<AlphaManager>();
		var sprite = new GameObject("Stage").AddComponent<tk2dSprite>();
		var item = Make("buttonNext", default, typeof(tk2dUIItem), typeof(ButtonNavigate2));
		item.GetComponent<ButtonNavigate2>().okButton = item.GetComponent<tk2dUIItem>();
		item.GetComponent<ButtonNavigate2>().sceneName = "Stage1";
		item.SetActive(true);
		Host.Run(1);
		// The fader brings the scene's sprite to full alpha within a second.
		Assert.Equal(1f, sprite.color.a);

		var dialog = new GameObject("Dialog") { tag = "Profile" };
		// With a Profile-tagged object present, the click is ignored.
		Host.Click(item);
		Host.Run(1);
		Assert.Equal(string.Empty, Application.loadedLevelName);
		Object.Destroy(dialog);
		Host.Frame();
		Host.Click(item);
		Host.Run(0.4f);
		// After the object is gone, a click fades the sprite out, and Stage1 loads between 0.4 and
		// 0.6 s.
		Assert.True(sprite.color.a < 1);
		Host.Run(0.2f);
		Assert.Equal("Stage1", Application.loadedLevelName);

		var open = Make("Open", default, typeof(tk2dUIItem), typeof(ButtonNavigate));
		open.GetComponent<ButtonNavigate>().okButton = open.GetComponent<tk2dUIItem>();
		open.GetComponent<ButtonNavigate>().prefab = (GameObject)Resources.Load("Sides");
		open.SetActive(true);
		Host.Click(open);
		Host.Click(open);
		// Two clicks leave a single copy of the Sides prefab.
		Assert.Single(Object.FindObjectsOfType(typeof(GameObject)), g => g.name == "Sides(Clone)");

		Application.LoadLevel("Scene40");
		Host.Frame();
		new GameObject("buttonExit").AddComponent<buttonExitFromGame>().SendMessage("OnButtonPressed");
		Host.Frame();
		// Leaving the game from Scene40 goes to Stage3.
		Assert.Equal("Stage3", Application.loadedLevelName);
	}
}
