using UnityEngine;

/// <summary>
/// Removes its object about 0.4 s after it appears.
/// </summary>
public class BallForIce : MonoBehaviour
{
	#region Fields (1)
	private float time;

	#endregion Fields

	#region Methods (3)


    // Use this for initialization
    private void Start ()
    {
        
    }
    
	// Update is called once per frame
	private void Update ()
	{
		time += Time.deltaTime;
		if (time > 0.4f)
		{
			DestroyObject(gameObject);
		}
	}
	#endregion Methods
}
