/*
 * Drives gameplay behaviours that are assembled by hand. It covers the launcher's press and
 * release handling, ball firing and life loss, the hole that captures a ball and opens the stats
 * menu, per-scene result saving, rolling limits and game over, diamond pickup, and the trial stop.
 * Scenes are built from bare GameObjects with only the components each behaviour needs. They are
 * activated once the wiring is complete, so their start-up sees every child. Triggers are driven
 * directly with SendMessage instead of physics contacts, which lets the test control their order
 * exactly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTest : GameTest
{
	/// <summary>A launcher at (1024, 300) aiming up, its start button on it and its rotate area below.</summary>
	static GameObject Launcher()
	{
		// The sound manager and device setup are created before the launcher is activated at the
		// end, so both exist when its start-up runs.
		SoundManager.GetInstance();
		DeviceUtil.Init();
		var cam = new GameObject("Camera");
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<tk2dCamera>();
		// The launcher is created inactive and every named child is attached before SetActive, so
		// TouchManager starts with all of them in place.
		var launcher = Make("Launcher", new Vector3(1024, 300), typeof(TouchManager));
		launcher.GetComponent<TouchManager>().thePrefab = BallPrefab();
		Child(launcher, "PivotPoint", new Vector3(1024, 300));
		Child(launcher, "BallEndPoint", new Vector3(1024, 340));
		Child(launcher, "BallStartPoint", new Vector3(1024, 260));
		Child(launcher, "StarterMech", new Vector3(1024, 300), typeof(tk2dSprite), typeof(StarterMech));
		Child(launcher, "Path", new Vector3(1024, 300), typeof(PathRaycast));
		// The start button's 60x60 box is centred on the pivot. The 800x400 rotate box is centred
		// at y 0, so it spans x 624 to 1424 and y -200 to 200. A release at y 85 or y 190
		// therefore lands inside the rotate area, and a release at (1500, 300) misses both boxes.
		Child(launcher, "StartButton", new Vector3(1024, 300), typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(60, 60, 10);
		Child(launcher, "RotateButton", new Vector3(1024, 0), typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(800, 400, 10);
		new GameObject("FakeBall").AddComponent<tk2dSprite>();
		new GameObject("targetPoint").AddComponent<tk2dSprite>();
		new GameObject("pathPoint").AddComponent<tk2dSprite>();
		new GameObject("Lives").AddComponent<tk2dSprite>().gameObject.AddComponent<Lives>();
		// The wall spans x 24 to 2024 at y 1400, across the launcher's upward line.
		new GameObject("Wall").AddComponent<BoxCollider>().transform.position = new Vector3(1024, 1400);
		GameObject.Find("Wall").GetComponent<BoxCollider>().size = new Vector3(2000, 20, 10);
		launcher.SetActive(true);
		Host.Frame();
		return launcher;
	}

	[Fact]
	public void PullingTheLauncherBackFiresABallAndCostsALife()
	{
		Launcher();
		var mech = GameObject.Find("StarterMech").GetComponent<StarterMech>();
		// Pressing the start button locks the mechanism and switches on the aiming path, which
		// creates the pathPoint objects.
		Host.Press(new Vector3(1024, 300));
		Host.Frame();
		Assert.True(Field<bool>(mech, "locked"));
		Assert.True(GameObject.Find("Path").GetComponent<PathRaycast>().myEnabled);
		Assert.NotNull(GameObject.Find("pathPoint0"));
		Vector3 fake = GameObject.Find("FakeBall").transform.position;

		// Releasing at y 85 fires the ball straight up. The expected speed is 1500000 times 0.7
		// times the fixed time step. Lives drop to 2, shown by the Lives2 sprite.
		Host.Release(new Vector3(1024, 85));
		Host.Frame();
		Assert.NotEqual(fake, GameObject.Find("FakeBall").transform.position);
		var ball = GameObject.Find("Ball(Clone)");
		Assert.Equal(Vector3.up, ball.rigidbody.velocity.normalized);
		Assert.Equal(1500000 * 0.7f * Time.fixedDeltaTime, ball.rigidbody.velocity.magnitude, 0);
		var lives = GameObject.Find("Lives").GetComponent<Lives>();
		Assert.Equal(2, lives.iLives);
		var sprite = lives.GetComponent<tk2dSprite>();
		Assert.Equal(sprite.GetSpriteIdByName("Lives2"), sprite.spriteId);

		// A pull released at y 190 fires nothing. One ball still carries the tag, the mechanism
		// unlocks, and lives stay at 2.
		Host.Press(new Vector3(1024, 300));
		Host.Frame();
		Host.Release(new Vector3(1024, 190));
		Host.Frame();
		Assert.Single(GameObject.FindGameObjectsWithTag("Ball"));
		Assert.False(Field<bool>(mech, "locked"));
		Assert.Equal(2, lives.iLives);

		// Released off both buttons, the pull is read at the release point: fully pulled back.
		Host.Press(new Vector3(1024, 300));
		Host.Frame();
		Host.Release(new Vector3(1500, 300));
		Host.Frame();
		// The third pull creates a second ball at (1024, 350, -5), with the 0.94 factor of a full
		// pull in its speed.
		var third = GameObject.FindGameObjectsWithTag("Ball").Single(b => b != ball);
		Assert.Equal(new Vector3(1024, 350, -5), third.transform.position);
		Assert.Equal(1500000 * 0.94f * Time.fixedDeltaTime, third.rigidbody.velocity.magnitude, 0);
	}

	[Fact]
	public void ABallSettlingInTheHoleClosesItAndShowsTheStats()
	{
		SoundManager.GetInstance();
		Application.LoadLevel("Scene1");
		Host.Frame();
		// The hole is built inactive with its rotate-object prefab, its stat menu prefab with a
		// Kubok sprite child, and two trigger children. It is activated before the ball spawns
		// just below it, moving up at 25.
		var hole = Make("Lunka", new Vector3(1024, 1000), typeof(tk2dAnimatedSprite), typeof(SphereCollider), typeof(AudioSource), typeof(LunkaScript));
		var lunka = hole.GetComponent<LunkaScript>();
		lunka.thePrefab = Prefab("LunkaRotateObject", typeof(SpringJoint));
		lunka.statMenuPrefab = Prefab("StatMenu", typeof(StatMenu));
		Child(lunka.statMenuPrefab, "Kubok", default, typeof(tk2dSprite));
		var pull = Child(hole, "LunkaHole", new Vector3(1024, 1000), typeof(LunkaHole));
		var stopper = Child(hole, "Stopper", new Vector3(1024, 1000), typeof(LunkaHoleStopper));
		hole.SetActive(true);
		var ball = Spawn(BallPrefab(), new Vector3(1024, 990), new Vector3(0, 25));
		Host.Frame();

		// Entering the hole renames the ball and connects it to the spring joint of a spawned
		// rotate object. A stay in LunkaHole then moves the ball to the HolePhysics layer.
		hole.SendMessage("OnTriggerEnter", ball.collider);
		Assert.Equal("BallInLunka", ball.name);
		Assert.Same(ball.rigidbody, GameObject.Find("LunkaRotateObject(Clone)").GetComponent<SpringJoint>().connectedBody);
		pull.SendMessage("OnTriggerStay", ball.collider);
		Assert.Equal(LayerMask.NameToLayer("HolePhysics"), ball.layer);
		// The stopper gets up to 100 frames of OnTriggerStay, until the script's myEnabled turns
		// false. The hole's collider is then off, but the stat menu only appears about a second
		// later. Its cup sprite fades from below 0.1 alpha to full within 2 s more.
		for (int i = 0; i < 100 && lunka.myEnabled; i++)
		{
			stopper.SendMessage("OnTriggerStay", ball.collider);
			Host.Frame();
		}
		Assert.False(hole.collider.enabled);
		Assert.Null(GameObject.Find("StatMenu(Clone)"));
		Host.Run(1.05f);
		var kubok = GameObject.Find("StatMenu(Clone)").GetComponentInChildren<tk2dSprite>();
		Assert.True(kubok.color.a < 0.1f);
		Host.Run(2);
		Assert.Equal(1f, kubok.color.a);
	}

	/// <summary>
	/// Builds an active stat menu with the Kubok sprite and three Almaz sprites as children.
	/// </summary>
	static GameObject StatMenu()
	{
		var menu = Make("StatMenu", default, typeof(StatMenu));
		foreach (var part in new[] { "Kubok", "Almaz1", "Almaz2", "Almaz3" }) Child(menu, part, default, typeof(tk2dSprite));
		menu.SetActive(true);
		return menu;
	}

	[Fact]
	public void TheStatsSaveTheResultUnlessAPerfectOneIsSaved()
	{
		SoundManager.GetInstance();
		// Every level load here places one Lives object holding 1 life and one Almaz-tagged
		// object. The menu built in Scene5 starts from that state.
		Host.LevelLoaded = level =>
		{
			new GameObject("Lives").AddComponent<Lives>().iLives = 1;
			new GameObject("Almaz") { tag = "Almaz" };
		};
		Application.LoadLevel("Scene5");
		Host.Frame();
		var menu = StatMenu();
		Host.Frame();
		int Get(string key) => PreviewLabs.PlayerPrefs.GetInt(key, 0);
		// Scene5 and Scene6 are unlocked, and a Kubok and Almaz result of 2 each is stored for
		// Scene5. After 1.1 s the third Almaz sprite is gone, the second remains, and the
		// win_kubok clip is playing.
		Assert.Equal((1, 1, 2, 2), (Get("Scene5Enabled"), Get("Scene6Enabled"), Get("Scene5Kubok"), Get("Scene5Almaz")));
		var kubok = menu.transform.FindChild("Kubok").GetComponent<tk2dSprite>();
		Assert.Equal(kubok.GetSpriteIdByName("mKubok2"), kubok.spriteId);
		Host.Run(1.1f);
		Assert.Null(menu.transform.FindChild("Almaz3"));
		Assert.NotNull(menu.transform.FindChild("Almaz2"));
		Assert.Contains(SoundManager.GetInstance().gameObject.GetComponents<AudioSource>(), a => a.clip.name == "win_kubok");

		// With a stored Kubok of 1 and an Almaz of 3, a new menu is expected to leave both stored
		// values unchanged.
		PreviewLabs.PlayerPrefs.SetInt("Scene5Kubok", 1);
		PreviewLabs.PlayerPrefs.SetInt("Scene5Almaz", 3);
		StatMenu();
		Host.Run(1.1f);
		Assert.Equal((1, 3), (Get("Scene5Kubok"), Get("Scene5Almaz")));
	}

	[Fact]
	public void TheBallRollsCappedLeavesStepsAndEndsTheGameWhenItStops()
	{
		SoundManager.GetInstance();
		Application.LoadLevel("Scene2");
		Host.Frame();
		int loads = 0;
		Host.LevelLoaded = level => loads++;
		new GameObject("Lives").AddComponent<tk2dSprite>().gameObject.AddComponent<Lives>().iLives = 0;
		new GameObject("buttonRestart").AddComponent<buttonRestart>();
		var prefab = BallPrefab();
		prefab.GetComponent<Ball>().step = Prefab("Step", typeof(tk2dSprite));
		// The ball is spawned with velocity (2000, 0) and is capped to 1400 after one frame. Its
		// sprite frame changes between frames while it rolls, but no Step clone exists yet.
		var ball = Spawn(prefab, new Vector3(0, 0), new Vector3(2000, 0));
		var sprite = ball.GetComponent<tk2dSprite>();
		Host.Frame();
		Assert.Equal(1400, ball.rigidbody.velocity.magnitude, 1);
		int frame = sprite.spriteId;
		Host.Frame();
		Assert.NotEqual(frame, sprite.spriteId);
		Assert.DoesNotContain(Object.FindObjectsOfType(typeof(GameObject)), g => g.name == "Step(Clone)");

		// Leaving a collider named Starter turns off the ball's trigger. Step clones appear only
		// after that, within 0.2 s.
		ball.SendMessage("OnTriggerExit", new GameObject("Starter").AddComponent<BoxCollider>());
		Assert.False(ball.collider.isTrigger);
		Host.Run(0.2f);
		Assert.Contains(Object.FindObjectsOfType(typeof(GameObject)), g => g.name == "Step(Clone)");

		// A speed of 20 is set to zero on the next frame. With 0 lives, the Scene2 reload comes
		// between 0.9 s and 1.1 s after the stop.
		ball.rigidbody.velocity = new Vector3(20, 0);
		Host.Frame();
		Assert.Equal(Vector3.zero, ball.rigidbody.velocity);
		Host.Run(0.9f);
		Assert.Equal(0, loads);
		Host.Run(0.2f);
		Assert.Equal(1, loads);
		Assert.Equal("Scene2", Application.loadedLevelName);
	}

	[Fact]
	public void ADiamondIsCollectedOnce()
	{
		SoundManager.GetInstance();
		// There are three diamonds, and two identical OnTriggerEnter messages on the same one must
		// leave DiamondScript.count at 2. That diamond grows past 1.2 scale within 0.1 s and is
		// destroyed by 0.9 s.
		var diamonds = Enumerable.Range(0, 3).Select(i => new GameObject("Diamond").AddComponent<DiamondScript>()).ToArray();
		var ball = Spawn(BallPrefab(), Vector3.zero, Vector3.zero);
		Host.Frame();
		diamonds[0].SendMessage("OnTriggerEnter", ball.collider);
		diamonds[0].SendMessage("OnTriggerEnter", ball.collider);
		Assert.Equal(2, DiamondScript.count);
		Assert.Contains(SoundManager.GetInstance().gameObject.GetComponents<AudioSource>(), a => a.clip.name == "Diamond1");
		Host.Run(0.1f);
		Assert.True(diamonds[0].transform.localScale.x > 1.2f);
		Host.Run(0.8f);
		Assert.True(diamonds[0] == null);
	}

	[Fact]
	public void TheTrialStopsAtTheEndOfABlockWithoutKeys()
	{
		// Each press comes 0.6 s after its button is created. In trial mode, Next from Scene18
		// loads KeysOut even with 10 keys stored. After SetFull the same press loads Scene19.
		Application.LoadLevel("Scene18");
		Host.Frame();
		PreviewLabs.PlayerPrefs.SetInt("Keys", 10);
		var next = new GameObject("buttonNext").AddComponent<buttonNext>();
		Host.Run(0.6f);
		next.SendMessage("OnButtonPressed");
		Host.Frame();
		Assert.Equal("KeysOut", Application.loadedLevelName);

		Application.LoadLevel("Scene18");
		Host.Frame();
		TrialManager.SetFull();
		next = new GameObject("buttonNext").AddComponent<buttonNext>();
		Host.Run(0.6f);
		next.SendMessage("OnButtonPressed");
		Host.Frame();
		Assert.Equal("Scene19", Application.loadedLevelName);
	}
}
