/*
 * Drives the in-race pause overlay and its settings. Escape, PauseButton and Resume only flip
 * pauseOn, and Update applies it every frame by swapping the driving and pause canvases and
 * setting Time.timeScale to 0 or 1. When the DriftArena run has ended, Restart and ReturnMenu
 * credit the car's earned money before loading a scene. Control stores the chosen steering mode in
 * RCC_Settings, the button sprites and the ControlType pref.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour {

	public Canvas pauseCanvas;
	public Canvas RCCCanvas;
	public GameObject gear;

	public GameObject handbrake;

	GameObject playerCar;

	CarDrifting driftingScript;

	public  bool pauseOn;

	bool isGameOver;

	public GameObject loadingScreen;

	public Toggle musicToggle;
	public Toggle soundToggle;
	public AudioSource music;

	public Button tiltControl;
	public Button steeringWheelControl;
	public Button buttonControl;

	public Sprite[] controlSprites;

	RCC_Settings RCCSettings{get{return RCC_Settings.Instance;}}

	void Start(){
		
		pauseOn = false;
		// The scene needs objects tagged Player (with CarDrifting) and Music, and reapplying the
		// saved ControlType restores the last steering choice.
		playerCar = GameObject.FindGameObjectWithTag("Player");
		driftingScript = playerCar.GetComponent<CarDrifting> ();
		Control (PlayerPrefs.GetString ("ControlType"));
		if (Application.loadedLevelName == "DriftArena") {
			gear.SetActive (false);
			// In DriftArena the gear control is hidden and the handbrake takes its screen spot.
			handbrake.transform.position = gear.transform.position;
			}
		music = GameObject.FindGameObjectWithTag ("Music").GetComponent<AudioSource> ();
	}

	void Update ()
	{
		

		if (Input.GetKeyDown (KeyCode.Escape))
		{
			pauseOn = !pauseOn;
		}

		// This is refreshed each frame so that Restart and ReturnMenu can see whether the run has
		// ended.
		isGameOver = playerCar.GetComponent<CarDrifting> ().isGameOver;	
		if (pauseOn == true) {
			RCCCanvas.gameObject.SetActive (false);
			pauseCanvas.gameObject.SetActive (true);
			Time.timeScale = 0;

		} else if (pauseOn == false) {
			Time.timeScale = 1;
			RCCCanvas.gameObject.SetActive (true);
			pauseCanvas.gameObject.SetActive (false);

			if (Application.loadedLevelName == "DriftArena") {
				playerCar.GetComponent<CarDrifting> ().GetLanguage ();
			}
		}
		
	}

	public void Music(){
		// A ticked toggle means muted: the music pauses when isOn is set and plays otherwise.
		if (musicToggle.isOn) {
			music.Pause ();
		} else {
			music.Play ();
		}
	}

	public void Sound(){
		if (soundToggle.isOn) {
			AudioListener.pause = true;
		} else {
			AudioListener.pause = false;
		}
	}

	public void PauseButton(){
		pauseOn = true;
	}

	public void Resume(){
		pauseOn = false;
		if (Application.loadedLevelName == "DriftArena")
		{
			playerCar.GetComponent<CarDrifting> ().GetLanguage ();
		}
	}

	public void Restart(){
		// Time.timeScale carries across scene loads, so it is reset before a paused scene is left.
		Time.timeScale = 1;
		if (Application.loadedLevelName == "DriftArena" && isGameOver == true) {
			// Money is rounded up, so 12.3 earned adds 13.
			PlayerPrefs.SetInt ("Money", PlayerPrefs.GetInt ("Money") + Mathf.CeilToInt (driftingScript.earnedMoney));
		}

		loadingScreen.SetActive (true);
		pauseOn = false;
		isGameOver = false;
		SceneManager.LoadScene (Application.loadedLevelName);

	}

	public void ReturnMenu(){
		Time.timeScale = 1;
		if (Application.loadedLevelName == "DriftArena" && isGameOver == true) {
		PlayerPrefs.SetInt ("Money", PlayerPrefs.GetInt ("Money") + Mathf.CeilToInt(driftingScript.earnedMoney));
		}
		loadingScreen.SetActive (true);
		pauseOn = false;
		isGameOver = false;
		SceneManager.LoadScene ("Garage");

	}

	public void Advertisement(){
		
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.otherapp");
	}

	public void RateUs(){
		
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.driftgame&hl=tr");
	}

	public void Facebook(){
		
		Application.OpenURL ("https://www.facebook.com/examplestudio/");
	}
		
	public void Control(string controlType)
	{
		// Each mode gives its own button the lit sprite (tilt 1, wheel 3, buttons 5) and the
		// others the unlit one (0, 2, 4). An unrecognised type changes no settings or sprites but
		// is still saved.
		if (controlType == "Steering Wheel") {
			RCCSettings.useAccelerometerForSteering = false;
			RCCSettings.useSteeringWheelForSteering = true;
			steeringWheelControl.image.sprite = controlSprites [3];
			tiltControl.image.sprite = controlSprites [0];
			buttonControl.image.sprite = controlSprites [4];
			PlayerPrefs.SetInt ("block", 1);
		} else if (controlType == "Buttons") {
			RCCSettings.useAccelerometerForSteering = false;
			RCCSettings.useSteeringWheelForSteering = false;
			buttonControl.image.sprite = controlSprites [5];
			steeringWheelControl.image.sprite = controlSprites [2];
			tiltControl.image.sprite = controlSprites [0];
			} 
		else if (controlType == "Tilt") {
			RCCSettings.useAccelerometerForSteering = true;
			RCCSettings.useSteeringWheelForSteering = false;
			tiltControl.image.sprite = controlSprites [1];
			steeringWheelControl.image.sprite = controlSprites [2];
			buttonControl.image.sprite = controlSprites [4];
			}
		PlayerPrefs.SetString ("ControlType", controlType);
		}

}
