using UnityEngine;


/// <summary>
/// Logs the catalog-open event once when this object starts.
/// </summary>
public class flurryReport : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        Flurry.logEvent("IAPCatalog_Open", false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
