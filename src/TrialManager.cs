/*
 * Keeps a per-install id and a full-version marker in PreviewLabs PlayerPrefs: the game counts as
 * full only when the stored UID equals the install's GUID. IsTrial and SetFull load this state
 * lazily through Init, and SetFull writes the GUID into UID and flushes.
 */
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class TrialManager : MonoBehaviour {

  static TrialManager instance;

  static void Init() {
    userId = PlayerPrefs.GetString("GUID", string.Empty);

    // A GUID is generated and flushed only when none is stored, so it stays fixed for the install
    // after that.
    if (userId == string.Empty) {
      userId = System.Guid.NewGuid().ToString();
      PlayerPrefs.SetString("GUID",userId);
      PlayerPrefs.Flush();
    }

    fullId = PlayerPrefs.GetString("UID", "None");
  }

  public static string userId = string.Empty;
  static string fullId = "None";

  public static bool IsTrial() {
    if (userId == string.Empty) Init();
    if (userId == fullId) return false;
    return true;
  }

  public static void SetFull() {
    if (userId == string.Empty) Init();

    fullId = userId;
    PlayerPrefs.SetString("UID", fullId);
    PlayerPrefs.Flush();
  }
  
  public static void TryToSetFullPaidVersion() {
  	Debug.Log("Set full version");
    SetFull();
  }
  
    public static void EnableAllLevels() {
    Debug.Log("EnableAllLevels");
    // Marks Scene1Enabled through Scene143Enabled as 1; unlike SetFull, it does not call Flush.
    for (int i = 1; i < 144; i++) {
        PlayerPrefs.SetInt("Scene"+i+"Enabled", 1);
    }
  }

  public static string FlurryID          = "FLURRY_API_KEY"; 
  public static string Chartboost_AppID = ""; 
  public static string Chartboost_Signature = ""; 
  public static string RateMyAppURL = "market://details?id=com.example.slingshotpuzzle";

}
