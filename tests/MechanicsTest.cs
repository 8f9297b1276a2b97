/*
 * Drives single game pieces (fan, spring, sand, pipe, teleport, hole, switcher, saw, cannon, ice
 * and movers) by sending them the trigger and collision messages a physics step would. It then
 * checks the ball's name, velocity, position, layer and flags. Each piece is built inactive by
 * Thing, given its fields, and then activated. A ball is spawned from the ball prefab and run for
 * one frame before any message reaches it. Timed effects are checked with Host.Run, usually once
 * just before a deadline and once just after it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MechanicsTest : GameTest
{
	/// <summary>
	/// The most recently spawned ball, which the later checks in a test refer to. The ball == null
	/// checks rely on Unity's equality, under which a destroyed object equals null.
	/// </summary>
	GameObject ball;

	/// <summary>
	/// The sound manager exists before any piece is built.
	/// </summary>
	public MechanicsTest() => SoundManager.GetInstance();

	GameObject Ball(Vector3 at, Vector3 velocity)
	{
		ball = Spawn(BallPrefab(), at, velocity);
		// One frame lets the new copy start before the test sends it messages.
		Host.Frame();
		return ball;
	}

	static T Thing<T>(string name, Vector3 at, params System.Type[] more) where T : Component
	{
		// The extra components come first and T is added last, so a T that looks them up when it
		// starts finds them. The object stays inactive until the test activates it.
		var go = Make(name, at, more.Concat(new[] { typeof(T) }).ToArray());
		return go.GetComponent<T>();
	}

	[Fact]
	public void AFanSwitchedOnByAHoldButtonBlowsTheBall()
	{
		var fan = Thing<Fan>("Fan", new Vector3(500, 500), typeof(tk2dAnimatedSprite));
		fan.myEnabled = false;
		// Turned -90° about z, the fan's up axis points along +x, matching the +x velocity the
		// blown ball gets below.
		fan.transform.rotation = Quaternion.AngleAxis(-90, Vector3.forward);
		var zone = Child(fan.gameObject, "FanZone", new Vector3(600, 500), typeof(BoxCollider), typeof(FanZone)).GetComponent<FanZone>();
		var button = Thing<HoldButton>("HoldButton", Vector3.zero, typeof(tk2dSprite), typeof(AudioSource));
		// The hold button's thePrefab is the fan it switches on and off.
		button.thePrefab = fan.gameObject;
		fan.gameObject.SetActive(true);
		button.gameObject.SetActive(true);
		Ball(new Vector3(600, 500), Vector3.zero);
		// The fan starts switched off, so its zone's collider is disabled.
		Assert.False(zone.collider.enabled);

		// A ball on the hold button switches the fan on, which enables the zone and its collider.
		button.SendMessage("OnTriggerEnter", ball.collider);
		Assert.True(zone.myEnabled && zone.collider.enabled);
		zone.SendMessage("OnTriggerEnter", ball.collider);
		// An enter and two stays leave the ball flagged as in the wind, moving at exactly 3 along
		// x and 0 along y.
		zone.SendMessage("OnTriggerStay", ball.collider);
		zone.SendMessage("OnTriggerStay", ball.collider);
		Assert.True(ball.GetComponent<Ball>().wind);
		Assert.Equal(3f, ball.rigidbody.velocity.x, 3);
		Assert.Equal(0f, ball.rigidbody.velocity.y, 3);

		// When the ball leaves the button, the zone's collider is disabled again.
		button.SendMessage("OnTriggerExit", ball.collider);
		Assert.False(zone.collider.enabled);
	}

	[Fact]
	public void GuidesSendTheBallOn()
	{
		var spring = Thing<Spring>("Spring", Vector3.zero, typeof(tk2dAnimatedSprite), typeof(AudioSource));
		spring.gameObject.SetActive(true);
		Ball(Vector3.zero, new Vector3(30, 40));
		spring.SendMessage("OnCollisionExit", new Collision(ball.collider));
		// (840, 1120) is (30, 40) with its length 50 scaled to 1400, which is the same speed the
		// pipe and the teleport give below.
		Near(new Vector3(840, 1120), ball.rigidbody.velocity);

		var sand = new GameObject("Sand").AddComponent<Sand>();
		sand.SendMessage("OnTriggerEnter", ball.collider);
		Assert.True(ball.GetComponent<Ball>().onSand);
		// Sand flags the ball and leaves it slower than the spring's 1400.
		Assert.True(ball.rigidbody.velocity.magnitude < 1400);

		var pipe = new GameObject("Pipe").AddComponent<BoxCollider>();
		// Two pipe ends 1000 apart, each naming the other as the end the ball comes out of.
		var ends = new[] { new Vector3(0, 0), new Vector3(1000, 0) }.Select(p => Child(pipe.gameObject, "Truba", p, typeof(TrubaTrigger)).GetComponent<TrubaTrigger>()).ToArray();
		ends[0].otherTrigger = ends[1].gameObject;
		ends[1].otherTrigger = ends[0].gameObject;
		// The exit end is turned 90° about z, and the ball leaves it moving along +y at 1400. The
		// unturned teleport exit below sends it along +x instead.
		ends[1].transform.rotation = Quaternion.AngleAxis(90, Vector3.forward);
		ball.transform.position = new Vector3(10, 0);
		ends[0].SendMessage("OnTriggerEnter", ball.collider);
		// While the ball is inside the pipe, the pipe's own collider ignores it.
		Assert.True(Physics.GetIgnoreCollision(pipe, ball.collider));
		ends[0].SendMessage("OnTriggerStay", ball.collider);
		// A stay at the entry end moves the ball to the other end.
		Near(new Vector3(1000, 0), ball.transform.position);
		Assert.Equal(1400, ball.rigidbody.velocity.y, 1);
		ends[1].SendMessage("OnTriggerExit", ball.collider);
		ends[0].SendMessage("OnTriggerExit", ball.collider);
		// Once the ball has left both ends, the pipe collides with it again.
		Assert.False(Physics.GetIgnoreCollision(pipe, ball.collider));

		var exit = new GameObject("Exit").AddComponent<BoxCollider>();
		exit.transform.position = new Vector3(2000, 500);
		var exitTrigger = Child(exit.gameObject, "TeleportExit", exit.transform.position, typeof(AudioSource), typeof(TeleportExit));
		var teleport = Thing<TeleportEnter>("Teleport", new Vector3(300, 300), typeof(AudioSource));
		teleport.exit = exit.gameObject;
		teleport.thePrefab = Prefab("LunkaRotateObject", typeof(SpringJoint));
		teleport.gameObject.SetActive(true);
		// The ball is placed 10 to the right of the teleport's centre before it enters.
		ball.transform.position = new Vector3(310, 300);
		teleport.SendMessage("OnTriggerEnter", ball.collider);
		teleport.SendMessage("OnTriggerStay", ball.collider);
		// While the ball passes through, it is renamed TeleportedBall and moved to the exit's
		// position.
		Assert.Equal(("TeleportedBall", new Vector3(2000, 500)), (ball.name, ball.transform.position));
		Near(new Vector3(1400, 0), ball.rigidbody.velocity);
		exitTrigger.SendMessage("OnTriggerExit", ball.collider);
		// Leaving the exit trigger restores the ball's instantiated name and lets the exit's
		// collider hit it again.
		Assert.Equal("Ball(Clone)", ball.name);
		Assert.False(Physics.GetIgnoreCollision(exit, ball.collider));
	}

	[Fact]
	public void ABallFallingIntoAZHoleIsTakenAndTheDoorCloses()
	{
		var hole = Make("ZHole", Vector3.zero, typeof(tk2dAnimatedSprite));
		var trigger = Child(hole, "ZTrigger", Vector3.zero, typeof(AudioSource), typeof(ZTrigger)).GetComponent<ZTrigger>();
		trigger.closeDoorSound = (AudioClip)Resources.Load("Sounds/end_close");
		var magnet = Child(hole, "MagnitToCenter", Vector3.zero, typeof(MagnitToCenter)).GetComponent<MagnitToCenter>();
		hole.SetActive(true);
		Ball(Vector3.zero, new Vector3(100, 0));
		// Falling in renames the ball BallInHole, moves it to z -0.75 and marks it dead.
		trigger.SendMessage("OnTriggerEnter", ball.collider);
		Assert.Equal(("BallInHole", -0.75f), (ball.name, ball.transform.position.z));
		Assert.True(ball.GetComponent<Ball>().dead);
		// The magnet is on at 1.9 s and off by 2.1 s, and the ball is destroyed by 2.4 s.
		Host.Run(1.9f);
		Assert.True(magnet.myEnabled);
		Host.Run(0.2f);
		Assert.False(magnet.myEnabled);
		Host.Run(0.3f);
		Assert.True(ball == null);
		Assert.Equal(LayerMask.NameToLayer("HolePhysics"), hole.layer);
	}

	[Fact]
	public void ASwitcherOpensDoorsAndPutsOutLasers()
	{
		var laser = Thing<Laser>("Laser", new Vector3(0, 0), typeof(tk2dSlicedSprite));
		laser.iskraPrefab = Prefab("Iskra", typeof(tk2dAnimatedSprite), typeof(Iskra));
		var door = Thing<Door>("Door", new Vector3(500, 0), typeof(tk2dSprite), typeof(AudioSource));
		door.gear = new GameObject("Gear").AddComponent<DoorGear>().gameObject;
		door.gear.GetComponent<DoorGear>().myEnabled = false;
		var light = Thing<Lighting>("Lighting", new Vector3(800, 0), typeof(tk2dSprite), typeof(BoxCollider));
		var switcher = Thing<Switcher>("Switcher", new Vector3(900, 0), typeof(tk2dAnimatedSprite), typeof(AudioSource));
		switcher.objects = new[] { laser.gameObject, door.gameObject, light.gameObject, door.gear };
		foreach (var go in new Component[] { laser, door, light, switcher }) go.gameObject.SetActive(true);
		// The ball is 200 above the laser at the origin, in its beam.
		Ball(new Vector3(0, 200), Vector3.zero);

		Host.Frame();
		Assert.Equal("DeadBall", ball.name);
		Assert.Equal(LayerMask.NameToLayer("HolePhysics"), ball.layer);
		// The beam is cut to 184, which is the ball's height of 200 minus the ball prefab's
		// collider radius of 16. A spark is spawned where it hits.
		Assert.Equal(184, laser.GetComponent<tk2dSlicedSprite>().dimensions.y, 1);
		Assert.NotNull(GameObject.Find("Iskra(Clone)"));
		Host.Run(0.6f);
		Assert.Null(GameObject.Find("Iskra(Clone)"));
		Host.Run(1.5f);
		Assert.True(ball == null);

		// A second ball lands on the switcher itself and presses it.
		Ball(new Vector3(900, 50), Vector3.zero);
		switcher.SendMessage("OnCollisionEnter", new Collision(ball.collider));
		Assert.True(door.gear.GetComponent<DoorGear>().myEnabled);
		Host.Run(3);
		Assert.True(laser == null);
		Assert.True(light == null);
		Assert.False(door.myEnabled);
		Assert.False(door.gear.GetComponent<DoorGear>().myEnabled);
		// Within 3 s the laser and the light are destroyed, the door and its gear stop, and the
		// door has risen from 0 to about 100.
		Assert.InRange(door.transform.position.y, 100, 102);
	}

	[Fact]
	public void HazardsKillOrDestroyTheBall()
	{
		// Scene9 is loaded first, so the restart after the ball is lost reloads Scene9.
		Application.LoadLevel("Scene9");
		Host.Frame();
		var saw = Thing<Pila>("Pila", Vector3.zero);
		saw.iskraPrefab = Prefab("Iskra", typeof(Iskra));
		saw.gameObject.SetActive(true);
		Ball(new Vector3(0, 50), Vector3.zero);
		// The contact is 30 below the ball's centre, with a normal pointing up.
		saw.SendMessage("OnCollisionEnter", new Collision(ball.collider, new ContactPoint(new Vector3(0, 20), Vector3.up)));
		Assert.Equal("DeadBall", ball.name);

		// With no lives left and a restart button present, losing a ball reloads the level, and
		// the loads counter counts each reload.
		new GameObject("Lives").AddComponent<Lives>().iLives = 0;
		new GameObject("buttonRestart").AddComponent<buttonRestart>();
		int loads = 0;
		Host.LevelLoaded = level => loads++;
		var cannon = Thing<Cannon>("Cannon", new Vector3(500, 0), typeof(BoxCollider), typeof(tk2dAnimatedSprite));
		var shot = Prefab("Yadro", typeof(Rigidbody), typeof(SphereCollider), typeof(Yadro));
		shot.GetComponent<Yadro>().explosion = Prefab("Explosion", typeof(tk2dAnimatedSprite), typeof(Explosion));
		cannon.thePrefab = shot;
		// The first shot fires between 0.5 and 0.55 s, and with a 1 s delay the second fires by
		// 1.55 s, giving the two shots counted below.
		cannon.nextFire = 0.5f;
		cannon.fireDelay = 1;
		Child(cannon.gameObject, "YadroPoint", new Vector3(500, 40));
		cannon.gameObject.SetActive(true);
		Host.Run(0.55f);
		var yadro = GameObject.Find("Yadro(Clone)");
		// The shot moves straight up at 20000, the way from the cannon to its YadroPoint 40 above.
		Near(new Vector3(0, 20000), yadro.rigidbody.velocity);
		Assert.True(Physics.GetIgnoreCollision(cannon.collider, yadro.collider));
		Host.Run(1);
		Assert.Equal(2, GameObject.FindObjectsOfType(typeof(Yadro)).Length);

		Ball(new Vector3(500, 300), new Vector3(0, 100));
		yadro.SendMessage("OnCollisionExit", new Collision(ball.collider));
		Host.Frame();
		// The shot's collision destroys both itself and the ball within a frame and leaves an
		// explosion.
		Assert.True(ball == null && yadro == null);
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
		// The reload happens between 1.9 and 2.1 s after the hit.
		Host.Run(1.9f);
		Assert.Equal(0, loads);
		Host.Run(0.2f);
		Assert.Equal(1, loads);
		Assert.Equal("Scene9", Application.loadedLevelName);
	}

	[Fact]
	public void IceBreaksIntoPiecesThatFadeAway()
	{
		var ice = Thing<Ice>("Ice", Vector3.zero);
		ice.thePrefab = Prefab("IceWater", typeof(tk2dSprite), typeof(IceWater));
		ice.iceBall = Prefab("IcePiace", typeof(tk2dSprite), typeof(Rigidbody), typeof(BoxCollider), typeof(IcePiace));
		ice.gameObject.SetActive(true);
		Ball(new Vector3(0, 30), new Vector3(0, -50));
		ice.SendMessage("OnCollisionEnter", new Collision(ball.collider));
		var piece = GameObject.Find("IcePiace(Clone)");
		// The ice piece is launched opposite to the ball's velocity at that moment.
		Near(-ball.rigidbody.velocity, piece.rigidbody.velocity);
		ice.SendMessage("OnCollisionExit", new Collision(ball.collider));
		// The ice itself is destroyed a frame after the ball leaves it.
		Host.Frame();
		Assert.True(ice == null);

		piece.rigidbody.velocity = new Vector3(0, 5);
		Host.Run(0.6f);
		// Within 0.6 s the piece loses its rigidbody. It has begun to fade by 2.6 s and is
		// destroyed by 4.1 s. The IceWater copy outlasts it and is gone by 7.1 s.
		Assert.Null(piece.rigidbody);
		Host.Run(2);
		Assert.True(piece.GetComponent<tk2dSprite>().color.a < 1);
		Host.Run(1.5f);
		Assert.True(piece == null);
		Assert.NotNull(GameObject.Find("IceWater(Clone)"));
		Host.Run(3);
		Assert.Null(GameObject.Find("IceWater(Clone)"));
	}

	[Fact]
	public void MovingPartsFollowTheirPaths()
	{
		var line = Thing<ObjectMoveLine>("Mover", Vector3.zero);
		line.startPoint = new GameObject("Start");
		line.endPoint = new GameObject("End");
		line.endPoint.transform.position = new Vector3(100, 0);
		line.controlledObject = new GameObject("Platform");
		line.moveState = ObjectMoveLine.MoveState.PingPong;
		line.speed = 1;
		line.gameObject.SetActive(true);
		Host.Run(0.5f);
		// With speed 1 the platform covers the whole 100 in a second, so at 0.5 s it is at 50.
		Assert.Equal(50, line.controlledObject.transform.position.x, 0);
		Host.Run(0.75f);
		Assert.Equal(-1, line.direction);
		// At 1.25 s ping-pong has turned back at 100, so the direction is -1 and the ideal x of 75
		// lies within 70 to 80.
		Assert.InRange(line.controlledObject.transform.position.x, 70, 80);

		var spline = new GameObject("Spline").AddComponent<SplineComponent>();
		var corners = new[] { new Vector3(0, 0), new Vector3(100, 0), new Vector3(100, 100), new Vector3(0, 100) };
		foreach (var c in corners) Child(spline.gameObject, "Point", c);
		var cart = Thing<CarMagnit>("Car", Vector3.zero);
		cart.m_spline = spline;
		cart.isRotate = false;
		cart.thePrefab = Prefab("Joint", typeof(SpringJoint));
		cart.gameObject.SetActive(true);
		Host.Run(1.5f);
		// Along the square of four points, after 1.5 s the cart is halfway up the second side, at
		// (100, 50).
		Near(new Vector3(100, 50), cart.transform.position);

		Ball(cart.transform.position, new Vector3(300, 0));
		cart.SendMessage("OnCollisionEnter", new Collision(ball.collider));
		// The cart catches the ball, renaming it BallOnCar, stopping it and marking it magnited.
		Assert.Equal(("BallOnCar", Vector3.zero), (ball.name, ball.rigidbody.velocity));
		Assert.True(ball.GetComponent<Ball>().magnited);
		Host.Run(0.5f);
		// The held ball rides on with the cart to within 3 of the corner at (100, 100).
		Assert.InRange((ball.transform.position - new Vector3(100, 100)).magnitude, 0, 3);
		// BallInLunka releases the ball: it is unparented, stays where it was left and its joint
		// copy is destroyed.
		cart.SendMessage("BallInLunka");
		Vector3 left = ball.transform.position;
		Host.Run(0.5f);
		Assert.Null(ball.transform.parent);
		Near(left, ball.transform.position);
		Assert.Null(GameObject.Find("Joint(Clone)"));

		var barrier = Thing<BarierAni>("Barier", Vector3.zero);
		barrier.delay = 0.1f;
		var gear = Child(barrier.gameObject, "Gear", Vector3.zero, typeof(BarierAniGear));
		barrier.gameObject.SetActive(true);
		Host.Run(1.1f);
		// With a 0.1 s delay, by 1.1 s the barrier has turned 90° and its gear 180°, twice as far.
		Assert.Equal(90, barrier.transform.rotation.eulerAngles.z, 0);
		Assert.Equal(180, gear.transform.rotation.eulerAngles.z, 0);
	}
}
