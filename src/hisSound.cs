/*
 * When an object whose name starts with "Ball" collides with this one, plays a randomly chosen
 * clip from clips.
 */
using UnityEngine;

public class hisSound : MonoBehaviour {

	public AudioClip[] clips =new AudioClip[0];
	public bool pitch = false;

	void OnCollisionEnter(Collision other){
		if(other.gameObject.name.StartsWith ("Ball")){
		    SoundManager.PlayAudio(clips[Random.Range(0,clips.Length)]);
		}
	}
}
