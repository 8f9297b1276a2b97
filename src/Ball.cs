/*
 * Moves, animates and watches one rolling ball. FixedUpdate adds up the distance travelled, slows
 * and stops slow balls, and flips the animation direction on sharp turns. Update picks the rolling
 * sprite frame from that distance, caps the speed, turns the sprite toward its motion, drops
 * footprints through DoStep and sets the volume from the speed. Collisions, leaving the Starter
 * trigger and a long magnet hold each arm testGameOver. IsGameOver consumes that flag: when no
 * lives are left and no tagged ball is active, it starts GameOver, which sends OnButtonPressed to
 * buttonRestart after one second.
 */
using System.Collections;
using UnityEngine;

public class Ball : MonoBehaviour
{
	#region Fields (15)

	/// <summary>
	/// Always +1 or -1. It signs the growth of way and turns the heading used for sprites and
	/// footprints by 180 degrees.
	/// </summary>
	public int aniDirectiron = 1;
	/// <summary>
	/// Принудительно отобразить будет в конце этого пути
	/// </summary>
	private float stepWay = 1000000;
	private float stepLength = 30;
	/// <summary>
	/// Alpha of the next footprint. Each step lowers it by 0.1, so away from sand only about ten
	/// footprints appear, each fainter than the last.
	/// </summary>
	private float stepAlpha = 1;
	private float soundFactor = 1;

	public float way;
	/// <summary>
	/// Unsigned distance travelled, unlike way. The footprint spacing is measured against it.
	/// </summary>
	private float totalWay;
	private float oneSpriteWay;
	private Vector3 oldDirection;
	public GameObject step;
	public bool onSand;
	public GameObject sandStep;

	/// <summary>
	/// True means disarmed. IsGameOver returns early while it is true and sets it back to true, so
	/// each arming gives at most one check.
	/// </summary>
	private bool testGameOver = true;

	public bool dead;
	public bool wind;
	public bool magnited;
	private float magnitedTimer;
	public bool soundEnabled = true;	
	private bool ballInLunka;

	private Rigidbody _rigidbody;
	private tk2dSprite sprite;
	/// <summary>
	/// Holds the sprite ids for names ball-000 to ball-099. Update reads only indices 1 to 80.
	/// </summary>
	private int[] lookupId = new int[100];

	#endregion Fields

	#region Methods (12)	

	private void Awake()
	{
	}

	// Use this for initialization
	private void Start()
	{
		oneSpriteWay = 3.2986724f;
		oldDirection = rigidbody.velocity;
		// Starts way 50000 frame widths in so that a reversed direction has room to count down.
		way = oneSpriteWay * 50000;

		soundEnabled = SoundManager.GetInstance().soundEnabled;
    	if (!soundEnabled) {
        audio.volume = 0;
    	}

		sprite = GetComponent<tk2dSprite>();
		// Looks up the ids once here so that Update never has to search by name.
		for (int i = 0; i < lookupId.Length; i++)
		{
			string name = "ball-" + i.ToString("000");
			lookupId[i] = sprite.GetSpriteIdByName(name);
		}

		_rigidbody = rigidbody;
	}

	public void SetOnSand(bool value)
	{
		onSand = value;
		// Sand swaps in sandStep, doubles the footprint spacing to 60 and cuts the collision and
		// rolling volume to a quarter.
		if (onSand)
		{
			step = sandStep;
			stepAlpha = 1;
			stepLength = 60;
			soundFactor = 0.25f;
		}
		else
		{
      if (soundEnabled) {
			  audio.volume *= 5;
      }
			// Setting alpha to zero stops footprints until the ball is on sand again.
			stepAlpha = 0;
			soundFactor = 1;
		}
	}

	private void DoStep()
	{
		if (onSand)
		{
			stepAlpha = 1;
		}

		// Example: stepWay 100, totalWay 120.5 and stepLength 30 place a step and move stepWay to
		// 150.5.
		if (stepAlpha > 0 && totalWay > stepWay)
		{
			stepWay = totalWay + stepLength;
			if (step != null)
			{
				Vector3 vel = rigidbody.velocity;
				float angle = Mathf.Atan2(vel.y * aniDirectiron, vel.x * aniDirectiron);

				// The footprint sits 4.5 further along z and is rotated so its local up follows
				// the motion.
				GameObject go = Instantiate(step, transform.position + new Vector3(0, 0, 4.5f), Quaternion.AngleAxis(angle * Mathf.Rad2Deg - 90, Vector3.forward)) as GameObject;
				tk2dSprite sprite = go.GetComponentInChildren<tk2dSprite>();
				if (sprite != null)
				{
					sprite.color = new Color(1, 1, 1, stepAlpha);
				}
			}
			stepAlpha -= 0.1f;
		}
	}

	// Update is called once per frame
	private void Update()
	{
		int sSpriteN = (int)(way / oneSpriteWay);
		// Example: way equal to 50000 frame widths gives frame 50000, and 50000 % 80 = 0 picks
		// index 1, so the cycle runs over 80 frames.
		int ballLookupId = sSpriteN % 80 + 1;
		if (magnited)
		{
			magnitedTimer += Time.deltaTime;
			// After 14 s under a magnet the check is armed. Subtracting 1.5 repeats it about every
			// 1.5 s while the ball stays magnetised.
			if (magnitedTimer > 14)
			{
				testGameOver = false;
				IsGameOver();
				magnitedTimer -= 1.5f;
			}
		}

		DoStep();

		//Ограничим максимальную скорость
		if (rigidbody.velocity.magnitude > 1400)
		{
			// 1400 is also the speed that maps to full volume in Update and OnCollisionEnter.
			rigidbody.velocity = rigidbody.velocity.normalized * 1400;
		}

		//Оротанируем шар
		if (rigidbody.velocity.magnitude > 10)
		{
			sprite.spriteId = lookupId[ballLookupId];
			Vector3 vel = rigidbody.velocity;
			float angle = Mathf.Atan2(vel.y * aniDirectiron, vel.x * aniDirectiron);
			float cur = Quaternion.Angle(transform.rotation, Quaternion.AngleAxis(angle * Mathf.Rad2Deg - 90, Vector3.forward));

			// The allowed turn per frame shrinks with speed. At speed 600 the limit is 10 degrees,
			// so a 40 degree gap gives a lerp factor of 0.25; gaps under the limit snap at once.
			float max = 6000 / vel.magnitude;
			float maxSpeed = 1;
			if (cur > max)
			{
				maxSpeed = max / cur;
			}

            if (transform.parent == null)
            {
			    transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.AngleAxis(angle * Mathf.Rad2Deg - 90, Vector3.forward), maxSpeed);
            }
            else
            {
                // When parented, for example to a magnet car, the ball copies the parent's
                // rotation instead of following its velocity.
                transform.rotation = transform.parent.rotation;
            }
		}

		//Ограничим минимальную скорость
		if (ballInLunka)
		{
			// Once BallInLunka has run, a live ball is kept above speed 50. SetDead's HolePhysics
			// layer exempts dead balls.
			if (transform.rigidbody.velocity.magnitude < 50 && gameObject.layer != LayerMask.NameToLayer("HolePhysics"))
			{
				transform.rigidbody.velocity = transform.rigidbody.velocity.normalized * 50 ;
			}
		}

		if (soundEnabled && audio.clip != null)
		{
			float v = _rigidbody.velocity.magnitude;
			audio.volume = v / 1400 * soundFactor;
		}
	}

	private void SetWind(bool a_value)
	{
		wind = a_value;
	}

	private void FixedUpdate()
	{
		// Dead balls stop adding distance, damping and flipping direction.
		if (dead)
		{
			return;
		}
		float v = _rigidbody.velocity.magnitude;
		way += v * Time.deltaTime * aniDirectiron;
		totalWay += v * Time.deltaTime;

		// Wind and magnets keep a slow ball from being damped or stopped.
		if (!wind && !magnited)
		{
			// Below speed 100 the velocity loses 0.1% per physics step. Below 30 it is zeroed, and
			// IsGameOver runs, which acts only if armed.
			if (v < 100)
			{
				//замедление при малых скоростях
				_rigidbody.velocity *= 0.999f;
			}
			if (v < 30)
			{
				//останавливаем при очень малых скоростях
				_rigidbody.velocity = _rigidbody.velocity * 0;
				IsGameOver();
			}
		}

		Vector3 velocity = _rigidbody.velocity;
		float currentAngle = Mathf.Atan2(velocity.y, velocity.x);
		float oldAngle = Mathf.Atan2(oldDirection.y, oldDirection.x);
		// This is the angle between this step's heading and the last one. A turn of more than 90
		// degrees, such as a rebound, reverses the rolling animation.
		float delta = Quaternion.Angle(Quaternion.AngleAxis(currentAngle * Mathf.Rad2Deg - 90, Vector3.forward),
			Quaternion.AngleAxis(oldAngle * Mathf.Rad2Deg - 90, Vector3.forward));

		//Изменим направление анимации
		if (delta > 90)
		{
			aniDirectiron *= -1;
		}

		oldDirection = _rigidbody.velocity;
	}

	private void OnTriggerExit(Collider other)
	{
		//Стартер предвижения шаров
		if (other.gameObject.name == "Starter")
		{
			// Leaving the Starter makes the collider solid, resets footprint spacing and arms the
			// game-over check.
			SphereCollider col = GetComponent<SphereCollider>();
			col.isTrigger = false;
			stepWay = totalWay;
			testGameOver = false;
		}
	}

	private void OnCollisionEnter(Collision other)
	{
		float v = rigidbody.velocity.magnitude;
		PlaySound(v / 1400);

		if (other.gameObject.name.StartsWith("Ball"))
		{
			// A new shared ball-on-ball sound starts only when no object named BallHitBallSound is
			// found, so overlapping hits do not stack.
			GameObject go = GameObject.Find("BallHitBallSound");
			if (go == null)
			{
				SoundManager.PlayAudioAsObject("BallHitBallSound");
			}
		}
		if (other.gameObject.name.StartsWith("WoodenHit"))
		{
			SoundManager.PlayAudio("BallHitWood");
		}

		testGameOver = false;
	}

	private void PlaySound(float a_volume)
	{
		// Stop comes first so that a muted ball also goes silent. Pitch varies between 0.875 and
		// 1.125.
		audio.Stop();
		if (soundEnabled)
		{
			audio.volume = a_volume * soundFactor;
			audio.pitch = 1 + (Random.value - 0.5f) * 0.25f;
			audio.Play();
		}
	}

	private void IsGameOver()
	{
		if (testGameOver)
			return;

		testGameOver = true;

		GameObject go = GameObject.Find("Lives");
		if (go != null)
		{
			Lives lives = go.GetComponent<Lives>();
			if (lives != null)
			{
				//Если все жизни потрачены
				if (!lives.IsLive())
				{
					//Еще есть активные шары
					bool isActive = false;
					GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
					for (int i = 0; i < balls.Length; i++)
					{
						Ball ball = balls[i].GetComponent<Ball>();
						if (ball != null)
						{
							if (ball.TestForActivity())
							{
								isActive = true;
								break;
							}
						}
					}

					if (!isActive)
					{
						this.StartCoroutine(GameOver());
					}
				}
			}
		}
	}

	/// <summary>
	/// Marks this ball dead and runs the same lives and activity scan without the testGameOver
	/// gate, then sends OnButtonPressed2 at once.
	/// </summary>
	private void IsGameOverAfterCannonShoot()
	{
		dead = true;

		GameObject go = GameObject.Find("Lives");
		if (go != null)
		{
			Lives lives = go.GetComponent<Lives>();
			if (lives != null)
			{
				//Если все жизни потрачены
				if (!lives.IsLive())
				{
					//Еще есть активные шары
					bool isActive = false;
					GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
					for (int i = 0; i < balls.Length; i++)
					{
						Ball ball = balls[i].GetComponent<Ball>();
						if (ball != null)
						{
							if (ball.TestForActivity())
							{
								isActive = true;
								break;
							}
						}
					}

					if (!isActive)
					{
						GameObject go2 = GameObject.Find("buttonRestart");
						if (go2 != null)
						{
							go2.SendMessage("OnButtonPressed2");
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// A magnetised ball counts as active for its first 12 s whatever its speed. Otherwise it is
	/// inactive when slower than 10 or dead.
	/// </summary>
	public bool TestForActivity()
	{
		float v = rigidbody.velocity.magnitude;
		if (magnited)
		{
			if (magnitedTimer < 12)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		if (v < 10)
		{
			return false;
		}
		if (dead)
		{
			return false;
		}
		return true;
	}

	public IEnumerator GameOver()
	{
		yield return new WaitForSeconds(1);
		GameObject go = GameObject.Find("buttonRestart");
		if (go != null)
		{
			go.SendMessage("OnButtonPressed");
		}
	}

	private void StopSound()
	{
		audio.Stop();
		// Clearing the clip also stops Update from setting the volume.
		audio.clip = null;
	}

	private void SoundVolume(float a_value)
	{
		if (soundEnabled) {
			audio.volume = a_value;
        }
	}

	/// <summary>
	/// Перввод в состояние "Мертвый"
	/// </summary>
	private void SetDead()
	{
		// Guards against running twice, which would repeat the destroy and the game-over check.
		if (dead)
		{
			return;
		}

		// The new name no longer starts with Ball, so name checks in collision and magnet code
		// skip the ball.
		name = "DeadBall";
		gameObject.layer = LayerMask.NameToLayer("HolePhysics");
		tk2dSprite sprite = gameObject.GetComponent<tk2dSprite>();
		if (sprite != null)
		{
			sprite.SetScale(0.85f, -1);
			sprite.SetAlpha(0, -2);
		}
		rigidbody.velocity = rigidbody.velocity * 0;
		rigidbody.isKinematic = true;
		dead = true;
		StopSound();
		// The object is destroyed 2 s later, which gives the scale and alpha changes time to show.
		Destroy(gameObject, 2);

		testGameOver = false;
		IsGameOver();
	}

	private void BallInLunka()
	{
		// Enables the minimum-speed rule in Update. Nothing here clears it.
		ballInLunka = true;
	}

    #endregion Methods
}
