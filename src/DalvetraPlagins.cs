/*
 * Static plugin hooks that do nothing; GetNewGamesCount always returns zero.
 */
using UnityEngine;

public class DalvetraPlagins  {
	public static void InitPlagins(){
	}

	public static void ShowMoreGames(){
	}

	public static void ShowNewsLetters(){
	}

	public static int GetNewGamesCount(){
		return 0;
	}
}
