using UnityEngine;

public class Lives : MonoBehaviour 
{
	public int iLives = 3;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public bool DecLives()
	{
		// Never drops below zero. The sprite is chosen by count, for example "Lives2".
		if(iLives > 0)
			iLives--;
		var sprite = GetComponent<tk2dSprite>();
		sprite.spriteId = sprite.GetSpriteIdByName("Lives" + iLives.ToString("0"));
		return IsLive();
	}
	
	public bool IsLive()
	{
		if(iLives < 1)
			return false;
		return true;
	}
}
