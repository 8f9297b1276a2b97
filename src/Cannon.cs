/*
 * Fires thePrefab from the YadroPoint child along the cannon's local up on a timer, and plays the
 * Fire animation and a shot sound with random pitch.
 */
using UnityEngine;

public class Cannon : MonoBehaviour {
	#region Fields (4) 

    public GameObject thePrefab;
    private float timer = 0.0f;
    public float nextFire = 0;
    private float power = 1000000;
    public float fireDelay = 2.0f;

	#endregion Fields 

	#region Methods (3) 

	// Use this for initialization
	void Start ()
    {
        // A zero delay becomes a random 0 to 2 s, so cannons left at the default fire at different
        // times.
        if (nextFire == 0)
        {
            nextFire = Random.value * 2;
        }
    }
    
	// Update is called once per frame
	void Update ()
    {
        timer += Time.deltaTime;
        if (timer > nextFire)
        {
            // The next shot is scheduled from the running timer, fireDelay after this one.
            nextFire = timer + fireDelay;
            Fire();
        }
	}

    private void Fire()
    {
        Transform point = transform.FindChild("YadroPoint");
        Vector3 direction = transform.rotation * new Vector3(0, 1, 0);
        direction.Normalize();

        Vector3 position = point.position;

        // The shot spawns 1 unit further along z and gets a single push of power.
        GameObject go = Instantiate(thePrefab, position + new Vector3(0, 0, 1), transform.rotation) as GameObject;
        go.rigidbody.AddForce(direction * power);
		// CannonTrigger turns this collision back on when an object whose name starts with Yadro
		// leaves its trigger.
		Physics.IgnoreCollision(transform.collider, go.transform.collider);

        tk2dAnimatedSprite sprite = GetComponent<tk2dAnimatedSprite>();
        if (sprite != null)
        {
            sprite.Play("Fire");
        }

        AudioSource source = SoundManager.PlayAudio("CannonShoot", 0.75f);

        if (source != null)
        {
            // Pitch is set on the returned source, between 0.75 and 1.25.
            source.pitch = 1f + (Random.value - 0.5f) * 0.5f;
        }
    }
	#endregion Methods 
}
