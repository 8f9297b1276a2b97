/*
 * Switches a stage between its enabled and disabled child visuals. Outside trial mode it is
 * unlocked; otherwise it unlocks when the key count on the Collected object's counter reaches
 * needKeys. A locked stage shows its needAlmaz, needKubok and needKeys labels.
 */
using UnityEngine;

public class stageEnabler : MonoBehaviour {

	
	public int needAlmaz;
	public int needKubok;
	public int needKeys;
	public GameObject total;
	
	// Use this for initialization
	void Start () {
		TryToEnable();
	}
	
	public void TryToEnable () {
		if (!TrialManager.IsTrial())
		{
			UpdateTransform(transform.FindChild ("StageDisabled"), false);
			UpdateTransform(transform.FindChild ("StageEnabled"), true);
			return;
		}
#region соны
		GameObject total = GameObject.Find ("Collected");
			
		// If Collected or its counter is missing, nothing is toggled and the children keep their
		// current state.
		if (total != null)
		{
        
			menuTotalCounter totalCounter = total.GetComponent<menuTotalCounter>();
			if (totalCounter != null)
			{
	
				// Only keys decide the unlock; needAlmaz and needKubok are displayed but never
				// compared.
				if (needKeys <= totalCounter.keysCount)
				        {
					UpdateTransform(transform.FindChild ("StageDisabled"), false);
					UpdateTransform(transform.FindChild ("StageEnabled"), true);
					
				}
				else

				{
					UpdateTransform(transform.FindChild ("StageDisabled"), true);
				    UpdateTransform(transform.FindChild ("StageEnabled"), false);
					
					Transform found = transform.FindChild("StageDisabled/textAlmazNeed");
						if (found != null)
						{
							found.SendMessage("SetText", "x" + needAlmaz);
						}
					    found = transform.FindChild("StageDisabled/textKubokNeed");
						if (found != null)
						{
							found.SendMessage("SetText", "x" + needKubok);
						}
					    found = transform.FindChild("StageDisabled/textKeysNeed");
						if (found != null)
						{
							found.SendMessage("SetText", "x" + needKeys);
							
							menuNavigate nav = gameObject.GetComponent<menuNavigate>();
							if (nav != null)
							{
								nav.sceneName = "GetKeys";
							}
						}
						else
						{
						// With no key label, the menuNavigate component is removed instead of
						// being redirected to GetKeys.
						Destroy(GetComponent<menuNavigate>());
						}
				}
			}
		}
		#endregion
	}
	
	/// <summary>
	/// Recursively sets renderer and collider on the transform and every descendant; a null
	/// transform, such as a missing child, is skipped.
	/// </summary>
	void UpdateTransform(Transform tr, bool a_value)
	{
		if (tr == null) return;
		if (tr.renderer != null)
		{
			tr.gameObject.renderer.enabled = a_value;
		}
		if (tr.collider != null)
		{
			tr.gameObject.collider.enabled = a_value;
		}
		foreach(Transform ch in tr)
		{
			UpdateTransform(ch, a_value);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
