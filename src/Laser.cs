/*
 * While enabled, casts a ray each frame along the object's local up axis against the Default layer
 * and stretches the sliced sprite to the hit distance. Any ball it hits gets a spark, a SetDead
 * message and a sound. MyEnabled(false) destroys the laser, and true does nothing.
 */
using UnityEngine;

public class Laser : MonoBehaviour {
	public bool myEnabled = true;
	public GameObject iskraPrefab;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(myEnabled) {
			RaycastHit hit;
			Ray ray;
			ray = new Ray();
			ray.origin = transform.position;
			// Only the direction is used, since Ray normalizes it, so the 10 has no effect on
			// reach.
			ray.direction = transform.rotation * new Vector3(0,10,0);
			
			
			// The mask limits hits to the Default layer, so a captured ball on HolePhysics is not
			// struck.
			int mask = 1 << LayerMask.NameToLayer("Default");
			if(Physics.Raycast(ray, out hit,10000,mask))
			{
				Vector3 pos1 = transform.position;
				Vector3 pos2 = hit.point;
				float dist = (pos2-pos1).magnitude;
				tk2dSlicedSprite slice = GetComponent<tk2dSlicedSprite>();
				if(slice != null)
				{
					Vector2 v = slice.dimensions;
					v.y = dist;
					slice.dimensions = v;
				}
				if(hit.collider.name.StartsWith("Ball"))
				{
					// The spark is aimed against the hit normal and placed at z offset -3 from the
					// hit point.
					float angle = Mathf.Atan2(-hit.normal.y, -hit.normal.x);
					Quaternion quaternion = Quaternion.AngleAxis(Mathf.Rad2Deg * angle, Vector3.forward);
					
					Object.Instantiate(iskraPrefab, hit.point + new Vector3(0, 0, -3), quaternion);
					hit.collider.gameObject.SendMessage("SetDead");
					SoundManager.PlayAudio("ball_dead_laser");
				}
			}

		}
	}
	public void MyEnabled(bool a_value)
	{
		if(a_value == false)
		{
			Object.DestroyObject(this.gameObject);
		}
	}
}
