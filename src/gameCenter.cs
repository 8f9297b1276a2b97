/*
 * Declares only private fields and no methods: two flags that start false, an achievement index
 * that starts at 1, and an array of fifteen achievement ID strings.
 */
using UnityEngine;


public class gameCenter : MonoBehaviour {

	private bool autentificated = false;
	private bool prepared = false;
	private int ach_number = 1; //номер ачивки, которая будет разблокирована
	private string[] Achievements = new string[] {"grp.SlingshotPuzzleHD.Kubok10", "grp.SlingshotPuzzleHD.Kubok50", "grp.SlingshotPuzzleHD.Kubok100", "grp.SlingshotPuzzleHD.Doors", "grp.SlingshotPuzzleHD.Ice", "grp.SlingshotPuzzleHD.Almaz1", "grp.SlingshotPuzzleHD.Almaz2", "grp.SlingshotPuzzleHD.Almaz3", "grp.SlingshotPuzzleHD.Level1", "grp.SlingshotPuzzleHD.Level2", "grp.SlingshotPuzzleHD.Level3", "grp.SlingshotPuzzleHD.Level4", "grp.SlingshotPuzzleHD.Level5","grp.SlingshotPuzzleHD.Level6","grp.SlingshotPuzzleHD.Level7"}; //список ACHIEVEMENT ID, которые мы получили в iTunesConnect

}
