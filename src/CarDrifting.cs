/*
 * Keeps the game-over flag and earnings; GetLanguage reloads the saved Language pref.
 */
using UnityEngine;

public class CarDrifting : MonoBehaviour {

	public bool isGameOver;
	public float earnedMoney;
	public string language;

	public void GetLanguage(){
		language = PlayerPrefs.GetString ("Language");
	}
}
