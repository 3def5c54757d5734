/*
 * Runs the garage's car shop on PlayerPrefs keys, where Car<n> = 1 marks car n as owned, with
 * Money, KM, SelectedCar and per-type package counts beside them. Awake seeds a first run or
 * remaps the old ownership keys once. Each frame, Update reads the car shown by CarSelectSystem,
 * switches the lock, buy, select and customize widgets by ownership and MenuScript mode, and
 * refreshes the texts. It also caches money, km and carInfoScript, which BuyCar then uses.
 * SelectCar and BuyCar set the block pref to 1 along with their change.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerPrefsController : MonoBehaviour {

	public CarSelectSystem carSelectSystemScript;

	public CarInfo carInfoScript;

	public MenuScript menuScript;

	public int currentCar;

	public int money;
	public int km;

	[Header("UI Elements")]
	public Image requirementsPanel;
	public Image lockImage;
	public Button selectButton;
	public Button buyButton;
	public Button customizeButton;
	public GameObject selectedIcon;
	public GameObject colors;

	public Text reachText;
	public GameObject reachMoneyIcon;

	public Text neededMoneyText;
	public Text neededKmText;
	public Text neededPackageText;
	public Text kmText; 
	public Text moneyText;

	[Header("Car Requirements")]
	public int[] neededKm;
	public int[] neededMoney;
	public GameObject giftCarText;

	public GameObject insufficientMoneyText; 
	public GameObject customizeMenu;

	void Awake(){

		// First-run seed: Car0 is owned, the player gets 1000 money and the car keys need no remap.
		if (PlayerPrefs.GetInt ("FirstPlay") != 1) {
			// This clears Car0 up to currentCar - 1, using the value currentCar holds before
			// Update first sets it.
			for(int i = 0; i < currentCar; i++){
			PlayerPrefs.SetInt ("Car" + i.ToString(), 0);
			}

			PlayerPrefs.SetInt ("Car0", 1);
			PlayerPrefs.SetInt ("Money", 1000);
			PlayerPrefs.SetInt ("FirstPlay", 1);
			PlayerPrefs.SetInt ("ChangedCars", 1);

		}

		else if(PlayerPrefs.GetInt("ChangedCars") == 0){

			// One-time remap of owned car keys, e.g. owned Car3 becomes Car4. Every owned car
			// moves, from the highest key down, so that no car moves onto a key before that key's
			// own car has moved. ChangedCars = 1 stops it from running again.
			if(PlayerPrefs.GetInt("Car7") == 1){
				PlayerPrefs.SetInt("Car12", 1);		
				PlayerPrefs.SetInt("Car7", 0);
			}

			if(PlayerPrefs.GetInt("Car6") == 1){
				PlayerPrefs.SetInt("Car10", 1);		
				PlayerPrefs.SetInt("Car6", 0);
			}

			if(PlayerPrefs.GetInt("Car5") == 1){
				PlayerPrefs.SetInt("Car8", 1);		
				PlayerPrefs.SetInt("Car5", 0);
			}

			if(PlayerPrefs.GetInt("Car4") == 1){
				PlayerPrefs.SetInt("Car5", 1);		
				PlayerPrefs.SetInt("Car4", 0);
			}

			if(PlayerPrefs.GetInt("Car3") == 1){
				PlayerPrefs.SetInt("Car4", 1);		
				PlayerPrefs.SetInt("Car3", 0);	
			}

			PlayerPrefs.SetInt("ChangedCars", 1);
		}

		// Both components must sit on the same GameObject, because Update dereferences them every
		// frame.
		carSelectSystemScript = GetComponent<CarSelectSystem> ();
		menuScript = GetComponent<MenuScript> ();
		}
	
	void Update () {
	

		currentCar = carSelectSystemScript.currentCar;

		if (PlayerPrefs.GetInt ("Car" + currentCar.ToString ()) == 1) {

			lockImage.gameObject.SetActive (false);
			requirementsPanel.gameObject.SetActive (false);
			buyButton.gameObject.SetActive (false);

			// Garage mode shows the colors and the customize button, while customize mode opens
			// the customize menu instead.
			if(menuScript.garageOn == true){
				colors.gameObject.SetActive (true);
				customizeButton.gameObject.SetActive (true);
			}
			else if(menuScript.customizeOn == true){
				customizeButton.gameObject.SetActive (false);
				customizeMenu.SetActive (true);
			}

			// For the selected car, the select button gives way to selectedIcon in garage mode; in
			// customize mode all three stay hidden.
			if (PlayerPrefs.GetInt ("SelectedCar") == currentCar && menuScript.garageOn == true) {
				selectButton.gameObject.SetActive (false);
				selectedIcon.SetActive (true);
			} else if (PlayerPrefs.GetInt ("SelectedCar") == currentCar && menuScript.customizeOn == true) {
				selectButton.gameObject.SetActive (false);
				selectedIcon.SetActive (false);
				customizeButton.gameObject.SetActive (false);
			} else {
				if(menuScript.customizeOn == false)
				selectButton.gameObject.SetActive (true);
				else
				selectButton.gameObject.SetActive (false);

				selectedIcon.SetActive (false);
			}
		} else {

			colors.gameObject.SetActive (false);
			lockImage.gameObject.SetActive (true);
			requirementsPanel.gameObject.SetActive (true);
			selectButton.gameObject.SetActive (false);
			buyButton.gameObject.SetActive (true);
			customizeButton.gameObject.SetActive (false);
			selectedIcon.SetActive (false);

		}
	
		money = PlayerPrefs.GetInt ("Money");
		km = PlayerPrefs.GetInt ("KM");

		kmText.text = PlayerPrefs.GetInt("KM").ToString();
		moneyText.text = PlayerPrefs.GetInt("Money").ToString();
		// neededKm and neededMoney are indexed by currentCar, so they need an entry for every car
		// index.
		neededKmText.text = neededKm [currentCar].ToString ()+" KM";
		neededMoneyText.text = neededMoney[currentCar].ToString();

		carInfoScript = carSelectSystemScript.cars [currentCar].GetComponent<CarInfo> ();
		// For a type T with 3 of 5 packages stored under TPackages, the text ends "(3/5)".
		neededPackageText.text = "Collect " + carInfoScript.packageQuantity.ToString () + " " + carInfoScript.neededPackageType.ToString () + " packages.(" + PlayerPrefs.GetInt(carInfoScript.neededPackageType.ToString () + "Packages") + "/" + carInfoScript.packageQuantity.ToString () + ")";

		// Index 10 is the car that GiftCar unlocks.
		if (currentCar == 10) {
			giftCarText.SetActive (true);
		} else {
			giftCarText.SetActive (false);
		}
	}

	public void SelectCar(){
	
		PlayerPrefs.SetInt ("SelectedCar", currentCar);
		PlayerPrefs.SetInt ("block", 1);
	}

	public void BuyCar(){

		if (carInfoScript.canBeBoughtWithPackage == true) {
			// Package cars only compare the stored count with packageQuantity; the count itself is
			// left as it is.
			if (PlayerPrefs.GetInt(carInfoScript.neededPackageType.ToString () + "Packages") >= carInfoScript.packageQuantity) {
				PlayerPrefs.SetInt ("Car" + currentCar.ToString (), 1);
				PlayerPrefs.SetInt ("block", 1);
			} else {
				Debug.Log ("Not worked");
			}
		} 
		else { 
			// Both limits must hold but only money is spent. For example, 1500 money and 200 km
			// against 1000 and 150 leaves 500 money and marks the car owned. Falling short on
			// either limit shows insufficientMoneyText.
			if (money >= neededMoney [currentCar] && km >= neededKm [currentCar]) {
				money -= neededMoney [currentCar];
				PlayerPrefs.SetInt ("Money", money);
				PlayerPrefs.SetInt ("Car" + currentCar.ToString (), 1);
				PlayerPrefs.SetInt ("block", 1);
			
			} else {
			
				insufficientMoneyText.SetActive (true);
			
			}
		}
	}

	public void GiftCar(){

		PlayerPrefs.SetInt ("Car10", 1);
	}

}
