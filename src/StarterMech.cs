/*
 * Steps a launcher sprite through frames Starter01 to Starter20 and places the FakeBall sprite
 * between BallEndPoint and BallStartPoint to match the frame. While unlocked, Update raises a
 * fractional frame counter by fSpeed until it reaches frame 20. Lock and Unlock show or hide the
 * ball and resync the counter, and child sprites show progress as ColorN frames.
 */
using UnityEngine;

public class StarterMech : MonoBehaviour {

	bool locked = false;
	
	tk2dSprite sprite;
	tk2dSprite ballSprite;
	
	GameObject ballStartPoint;
	GameObject ballEndPoint;
	
	GameObject ball;
	
	/// <summary>
	/// spriteNumber is the frame shown, from 1 to 20. fSpriteNumber collects fractional progress,
	/// so slow speeds still advance.
	/// </summary>
	int spriteNumber = 20;
	float fSpriteNumber = 20.0f;
	
	public float fSpeed = 10.0f;
	
	// Use this for initialization
	void Start() 
	{
		sprite = GetComponent<tk2dSprite>();
		ballStartPoint = GameObject.Find("BallStartPoint");
		ballEndPoint = GameObject.Find("BallEndPoint");
		ball = GameObject.Find("FakeBall");
		ballSprite = ball.GetComponent<tk2dSprite>();
	}
	
	public void Lock(bool a_value)
	{
		locked = a_value;
		
		if (locked)
		{
			ballSprite.renderer.enabled = true;
		}
		else
		{
			ballSprite.renderer.enabled = false;
		}
		
		// Resyncs the fractional counter so Update carries on from the frame now shown.
		fSpriteNumber = spriteNumber;
	}
	
	public void Unlock()
	{
		locked = false;
		
		ballSprite.renderer.enabled = true;
		
		fSpriteNumber = spriteNumber;
		
		// At 0.2 the counter gains 0.2*120 = 24 frames per second, so climbing from frame 1 to 20
		// takes about 0.8 s.
		fSpeed = 0.2f;
	}
	
	public int GetSprite()
	{
		return spriteNumber;
	}
		
	public int SetSprite(int number)
	{
		spriteNumber = number;
		if (spriteNumber < 1) spriteNumber = 1;
		if (spriteNumber > 20) spriteNumber = 20;
		
		sprite.spriteId = sprite.GetSpriteIdByName("Starter" + spriteNumber.ToString("00"));
		
		float[] offsets = {-0.0486f,-0.027f,-0.0486f,-0.054f,-0.054f,-0.0486f,-0.0378f,-0.0216f,0.0f,0.0216f,0.0432f,0.0648f,0.0864f,0.1026f,0.108f,0.108f,0.0972f,0.081f,0.0432f,0.0f};

			// f maps frames 1 to 20 onto 0 to 1. Frame 11 gives 10/19 ≈ 0.526, plus offset 0.0432,
			// for a lerp factor of about 0.569 toward BallStartPoint. Lerp clamps, so frame 1's
			// negative total becomes 0.
			float f = (spriteNumber-1) / 19.0f;
			
			Vector3 vBallPos = Vector3.Lerp(ballEndPoint.transform.position, ballStartPoint.transform.position, f + offsets[spriteNumber-1]);
			
			vBallPos.z = -0.5f;
		
			ball.transform.position = vBallPos;
		ShowProgress();
		
		return spriteNumber;
	}
	
	void ShowProgress()
	{
	
		tk2dSprite[] sprites = GetComponentsInChildren<tk2dSprite>();
		
		for (int i=0; i<sprites.Length; i++)
		{
			ShowProgress(sprites[i]);
		}
	}
	
	/// <summary>
	/// The mech's own sprite is skipped by name. Frames above 14 show Color0; any other frame shows
	/// ColorN, so frame 7 shows Color7.
	/// </summary>
	void ShowProgress(tk2dSprite a_sprite)
	{
		if (a_sprite.name == "StarterMech") return;
		
		if (spriteNumber > 14)
		{
			a_sprite.spriteId = a_sprite.GetSpriteIdByName("Color0");
		}
		else
		{
			a_sprite.spriteId = a_sprite.GetSpriteIdByName("Color" + spriteNumber.ToString("0"));
		}
	}
	
	// Update is called once per frame
	void Update() 
	{
		if (!locked && spriteNumber < 20)
		{
			// At fSpeed 10 and 60 fps, the counter gains 20 in one frame. SetSprite clamps the
			// result to 20, which ends the climb.
			fSpriteNumber += fSpeed*Time.deltaTime*120.0f;
			spriteNumber = (int)fSpriteNumber;
	
			SetSprite(spriteNumber);
		}
	}

}
