using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Horizontal stage strip that follows drags and then snaps its nearest child to the centre x of
/// 1024.
/// </summary>
public class sliderSelectStage : MonoBehaviour {
	// Use this for initialization
	bool moveTo = false;
	Vector3 moveToTarget = Vector3.zero;
	public float speed = 25.0f;
	float internalSpeed = 25f;

	public enum FillState{
		/// <summary>
		/// Добавляет координаты центров для всех доступных элементов
		/// </summary>
		All = 0,
		/// <summary>
		/// Для двойного слайда - только левые, для односелекта с переворотом - только вниз
		/// </summary>
		LeftOnly = 1,
		/// <summary>
		/// Для двойного слайда - только правые, для односелекта с переворотом - только верх 
		/// </summary>
		RightOnly = 2
	}
	
	/// <summary>
	/// Заполняет список координат центров доступных элементов
	/// </summary>
	/// <param name="a_state">Задаёт состояние перелистывания</param>
	/// <returns>Список координат элементов</returns>
	List<Transform> FillCoords(FillState a_state)
	{
		Vector3 centerPos = new Vector3(1024f, 768f, 0);
		List<Transform> children =  new List<Transform>();
		foreach(Transform ch in transform)
	    {           
						// A child exactly at x 1024 passes both filters.
						if (a_state == FillState.LeftOnly)
						{   
								if (ch.position.x > centerPos.x) continue;
						                      
						}
						if (a_state == FillState.RightOnly)
						{   
							if (ch.position.x < centerPos.x) continue;
						                      
						}
						children.Add(ch);
				}
		return children;
	}
	
	public GameObject pageController;
	
	void Start () {
		moveToTarget = transform.position;
		
		// Halved before being copied, so internalSpeed picks it up.
		if (Application.platform == RuntimePlatform.WindowsPlayer)
		{
			speed *= 0.5f;
		}
		
		internalSpeed = speed;
	}
	
	// Update is called once per frame
	void Update () {
		if (moveTo)
		{
			// The step is per frame, not scaled by deltaTime, so speed is in units per frame.
			transform.position = Vector3.MoveTowards(transform.position, moveToTarget, internalSpeed);
			if (transform.position == moveToTarget) moveTo = false;
		}
	}
	
	void OnSlide(Vector2 offset)
	{
		Vector3 iPos = transform.position;
		iPos.x += offset.x;
		transform.position = iPos;
	}
	
	public void OnEnded(Vector2 offset)
	{
		OnSlide(offset);
		// A drag of more than 2 units snaps only to a child on the side it came from; smaller
		// drags snap to the nearest child.
		if (offset.x > 2)
		{
			RecalcPos(FillState.LeftOnly);
			SoundManager.PlayAudio("menu_slide");
		}
		else if (offset.x < -2)
		{
			RecalcPos(FillState.RightOnly);
			SoundManager.PlayAudio("menu_slide");
		}
		else RecalcPos(FillState.All);
	}
	
	/// <summary>
	/// Drops z and handles it like the Vector2 overload.
	/// </summary>
	void OnEnded(Vector3 offset)
	{
		 Vector2 v = new Vector2(offset.x, offset.y);
		 OnEnded(v);
	}
	
    /// <summary>
	/// Перевыравнивает свайпер до ближайшего элемента, используя указанную возможность перекрутки
    /// </summary>
    /// <param name="a_state">Задаёт состояние перелистывания</param>
	public void RecalcPos(FillState a_state)
	{
		List<Transform> availableObjects = FillCoords(a_state);
		// With no child on the wanted side, head back to the previous target at triple speed.
		if (availableObjects.Count <= 0)
		{
			internalSpeed = speed*3;
			moveTo = true;
			return;
		}
		string foundPage = string.Empty;
		Vector3 centerPos = new Vector3(1024f, 768f, 0);
		Vector3 centerObject = centerPos;
		float dist = 1000000f;
		foreach(Transform availablePoint in availableObjects)
		{
			// The nearest child is chosen by full distance, but only x is shifted.
			float newdist = (availablePoint.position - centerPos).magnitude;
			if (dist > newdist)
			{
				dist = newdist;
				centerObject = availablePoint.position;
				foundPage = availablePoint.name;
			}
		}
		
			Vector3 iPos = transform.position;
			iPos.x -= (centerObject - centerPos).x;
			this.moveToTarget = iPos;
			moveTo = true;
			internalSpeed = speed;

		
		
		// Старый способ
		if (this.pageController != null)
		{
			// Tells the page controller the chosen child's name.
			this.pageController.SendMessage("SetActive", foundPage);
		}
	}
	
	void SetPos(string a_name)
	{
		// a_name must name a direct child, or the next line throws.
		Transform gotoChild = this.transform.FindChild(a_name);   
		Vector3 p = gotoChild.position;
		Vector3 centerPos = new Vector3(1024f, 768f, 0);
		Vector3 iPos = transform.position;
		iPos.x -= (p - centerPos).x;
		this.moveToTarget = iPos;
		moveTo = true;

		internalSpeed = speed*3;
	}	
}
