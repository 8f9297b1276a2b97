/*
 * Rotates the object about z by rotationAngle again and again through chained iTween calls, each
 * started after delay, with a sound timed to the start of each turn.
 */
using UnityEngine;

public class BarierAni : MonoBehaviour
{
	#region Fields (4)

	public float speed = 100;
	public float delay = 1;
	public float rotationAngle = 0.25f;

	private float angle;

	#endregion Fields

	#region Methods (3)

	private void Start()
	{
        angle = transform.rotation.eulerAngles.z;
        iTween.RotateBy(gameObject, iTween.Hash("z", rotationAngle, "easeType", "easeInOutCubic", "delay", delay, "speed", speed, "oncomplete", "OnTweenComplete"));
		// Play with a ulong delays by that many samples, so frequency times delay waits delay
		// seconds.
		if (audio != null) audio.Play((ulong)(audio.clip.frequency * delay));
	}

    private void OnTweenComplete()
    {
        float angle2 = transform.rotation.eulerAngles.z;
        // When a turn lands within 1 degree of the start angle, it snaps there exactly so that
        // drift does not build up.
        if (Mathf.Abs(angle2 - angle) < 1)
            transform.rotation = Quaternion.Euler(0, 0, angle);
        iTween.RotateBy(gameObject, iTween.Hash("z", rotationAngle, "easeType", "easeInOutSine", "delay", delay, "speed", speed, "oncomplete", "OnTweenComplete"));
		if (audio != null) audio.Play((ulong)(audio.clip.frequency * delay));
    }

	// Update is called once per frame
	private void Update()
	{
	}

	#endregion Methods
}
