using UnityEngine;

/// <summary>
/// Gear that turns at twice its parent's z angle.
/// </summary>
public class BarierAniGear : MonoBehaviour
{
    #region Methods (3) 

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        float angle = transform.parent.rotation.eulerAngles.z;
        transform.rotation = Quaternion.Euler(0, 0, 2 * angle);
    }
    #endregion Methods
}
