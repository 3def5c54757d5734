/*
 * Drives the host through Program.Run, captures console output, and checks saved prefs, which
 * objects are active, and component fields after each run of commands. The constructor resets
 * prefs, time scale and audio pause, which are static and would otherwise carry over between
 * tests. The assembly attribute runs tests one at a time because they all share Engine.objects,
 * Console output and these statics. Helpers read the first component of a type, an object's active
 * flag by name, or an int pref.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scenes with the host's own commands.
public class JobTests {

	/// <summary>
	/// xUnit makes a new instance for each test, so this runs before every test; scene objects are
	/// cleared by the scene command each test runs before its first frame.
	/// </summary>
	public JobTests() {
		PlayerPrefs.saved.Clear();
		Time.timeScale = 1;
		AudioListener.pause = false;
	}

	static string Play(params string[] lines) {
		var output = new StringWriter();
		// The fresh writer makes the returned text hold only these commands' output, including the
		// errors Run prints instead of throwing.
		Console.SetOut(output);
		foreach (var line in lines) Program.Run(line);
		return output.ToString();
	}

	static T Get<T>() { return Engine.objects.SelectMany(o => o.components).OfType<T>().First(); }
	/// <summary>
	/// Wire names each object after its field, so these names are the scripts' field names.
	/// </summary>
	static bool Active(string name) { return Engine.objects.First(o => o.name == name).activeSelf; }
	/// <summary>
	/// A result of 0 also covers a key that is missing or saved as a string.
	/// </summary>
	static int Int(string key) { return PlayerPrefs.GetInt(key); }

	[Fact]
	public void FirstRunOwnsCar0WithMoney() {
		Play("scene Garage", "frame");
		// With no FirstPlay pref, the garage is expected to own car 0, save 1000 money and set
		// FirstPlay.
		Assert.Equal(new[] { 1, 1000, 1 }, new[] { Int("Car0"), Int("Money"), Int("FirstPlay") });
	}

	[Fact]
	public void ReturningPlayersOwnedCarsAllMove() {
		Play("pref FirstPlay 1", "pref Car3 1", "pref Car4 1", "pref Car6 1", "scene Garage", "frame");
		// Owned cars 3, 4 and 6 are expected to end as 4, 5 and 10, with 3 and 6 cleared and
		// ChangedCars set.
		Assert.Equal(new[] { 0, 1, 1, 0, 1, 1 }, new[] { Int("Car3"), Int("Car4"), Int("Car5"), Int("Car6"), Int("Car10"), Int("ChangedCars") });
	}

	[Fact]
	public void RemapRunsOnceOnlyAndNotOnAFirstRun() {
		Play("pref Car3 1", "scene Garage", "frame");
		// On a first run, ChangedCars is set without moving anything, so reloading leaves car 3 in
		// place.
		Assert.Equal(new[] { 1, 0, 1 }, new[] { Int("Car3"), Int("Car4"), Int("ChangedCars") });
		Play("scene Garage", "frame");
		Assert.Equal(new[] { 1, 0 }, new[] { Int("Car3"), Int("Car4") });
	}

	[Fact]
	public void GarageDisplayFollowsOwnershipAndView() {
		Play("scene Garage", "frame");
		Assert.True(Active("selectedIcon") && Active("colors") && Active("customizeButton"));
		Assert.False(Active("lockImage") || Active("requirementsPanel") || Active("buyButton") || Active("selectButton"));
		// Car 2 is owned but not selected, so it shows the select button instead of the selected
		// icon.
		Play("pref Car2 1", "set CarSelectSystem.currentCar 2", "frame");
		Assert.True(Active("selectButton") && !Active("selectedIcon"));
		Play("set MenuScript.garageOn false", "set MenuScript.customizeOn true", "frame");
		Assert.True(Active("customizeMenu") && !Active("selectButton") && !Active("customizeButton"));
		Play("pref KM 40", "pref GoldPackages 2", "set CarSelectSystem.currentCar 11", "frame");
		Assert.True(Active("lockImage") && Active("requirementsPanel") && Active("buyButton"));
		Assert.False(Active("selectButton") || Active("customizeButton") || Active("colors") || Active("selectedIcon") || Active("giftCarText"));
		var garage = Get<PlayerPrefsController>();
		// Car 11 needs 500 × 11 = 5500 money and 100 × 11 = 1100 km; money is the first run's
		// 1000, and the package text counts 2 of 5.
		Assert.Equal(new[] { "1000", "40", "1100 KM", "5500", "Collect 5 Gold packages.(2/5)" },
			new[] { garage.moneyText.text, garage.kmText.text, garage.neededKmText.text, garage.neededMoneyText.text, garage.neededPackageText.text });
		Play("set CarSelectSystem.currentCar 10", "frame");
		Assert.True(Active("giftCarText"));
	}

	[Fact]
	public void BuyWithMoneyTakesThePrice() {
		Play("scene Garage", "frame", "pref Money 2000", "pref KM 300", "set CarSelectSystem.currentCar 3", "frame", "call PlayerPrefsController.BuyCar");
		// Car 3 costs 1500 and needs 300 km: 2000 − 1500 leaves 500, and 300 km is just enough.
		Assert.Equal(new[] { 1, 500, 1 }, new[] { Int("Car3"), Int("Money"), Int("block") });
		Assert.False(Active("insufficientMoneyText"));
	}

	[Fact]
	public void BuyingWithTooLittleMoneyOrTooFewKmFails() {
		Play("scene Garage", "frame", "pref KM 300", "set CarSelectSystem.currentCar 3", "frame", "call PlayerPrefsController.BuyCar");
		Assert.True(Active("insufficientMoneyText"));
		// Prefs outlive the reload, so money is now 2000 and 299 km falls one short; neither try
		// takes money or grants the car.
		Play("scene Garage", "frame", "pref Money 2000", "pref KM 299", "set CarSelectSystem.currentCar 3", "frame", "call PlayerPrefsController.BuyCar");
		Assert.True(Active("insufficientMoneyText"));
		Assert.Equal(new[] { 0, 2000 }, new[] { Int("Car3"), Int("Money") });
	}

	[Fact]
	public void BuyWithPackagesDeductsNothing() {
		Play("scene Garage", "frame", "pref GoldPackages 5", "set CarSelectSystem.currentCar 11", "frame", "call PlayerPrefsController.BuyCar");
		// Packages and money are expected to stay at 5 and 1000.
		Assert.Equal(new[] { 1, 1, 5, 1000 }, new[] { Int("Car11"), Int("block"), Int("GoldPackages"), Int("Money") });
	}

	[Fact]
	public void BuyingWithTooFewPackagesFails() {
		// Money and km far above 5500 and 1100 don't help: with 4 of 5 packages the purchase fails
		// and prints its message.
		var output = Play("scene Garage", "frame", "pref GoldPackages 4", "pref Money 9000", "pref KM 9000", "set CarSelectSystem.currentCar 11", "frame", "call PlayerPrefsController.BuyCar");
		Assert.Contains("Not worked", output);
		Assert.Equal(0, Int("Car11"));
	}

	[Fact]
	public void SelectCarSavesIt() {
		Play("pref Car2 1", "scene Garage", "frame", "set CarSelectSystem.currentCar 2", "frame", "call PlayerPrefsController.SelectCar");
		Assert.Equal(new[] { 2, 1 }, new[] { Int("SelectedCar"), Int("block") });
	}

	[Fact]
	public void GiftCarOwnsCar10() {
		Play("scene Garage", "frame", "call PlayerPrefsController.GiftCar");
		Assert.Equal(1, Int("Car10"));
	}

	[Fact]
	public void LevelStartAppliesControlTypeAndDriftArenaSwapsGear() {
		// The saved control type is applied at level start; DriftArena is expected to hide the
		// gear and move it from (300, 80, 0) to the handbrake's (200, 80, 0), while Level1 keeps
		// it shown.
		Play("pref ControlType Tilt", "scene DriftArena", "frame");
		var pause = Get<PauseMenu>();
		Assert.Equal("tiltOn wheelOff buttonsOff True False", Controls());
		Assert.False(pause.gear.activeSelf);
		Assert.Equal(pause.gear.transform.position, pause.handbrake.transform.position);
		Play("scene Level1", "frame");
		Assert.True(Active("gear"));
	}

	[Fact]
	public void PauseAndResume() {
		Play("scene DriftArena", "frame", "key Escape", "frame");
		Assert.True(Time.timeScale == 0 && Active("pauseCanvas") && !Active("RCCCanvas"));
		Play("key Escape", "frame");
		Assert.True(Time.timeScale == 1 && !Active("pauseCanvas") && Active("RCCCanvas"));
		Play("call PauseMenu.PauseButton", "frame", "frame");
		Assert.Equal(0, Time.timeScale);
		// Resume reads the language at once; time scale and RCCCanvas are checked only after the
		// next frame.
		Play("pref Language TR", "call PauseMenu.Resume");
		Assert.Equal("TR", Get<CarDrifting>().language);
		Play("frame");
		Assert.True(Time.timeScale == 1 && Active("RCCCanvas"));
	}

	[Fact]
	public void MusicAndSoundToggles() {
		// A toggle that is on means muted: musicToggle on pauses the music, and soundToggle on
		// sets AudioListener.pause.
		Play("scene Level1", "frame", "set PauseMenu.musicToggle.isOn true", "call PauseMenu.Music");
		Assert.False(Get<AudioSource>().isPlaying);
		Play("set PauseMenu.musicToggle.isOn false", "call PauseMenu.Music", "set PauseMenu.soundToggle.isOn true", "call PauseMenu.Sound");
		Assert.True(Get<AudioSource>().isPlaying && AudioListener.pause);
	}

	[Fact]
	public void RestartAndReturnMenuCreditAfterGameOver() {
		// The 12.1 earned is credited as 13, rounded up; the loading screen shows now, but the
		// reload happens at the next frame, whose rebuilt scene starts with it hidden.
		Play("scene DriftArena", "frame", "set CarDrifting.isGameOver true", "set CarDrifting.earnedMoney 12.1", "key Escape", "frame", "call PauseMenu.Restart");
		Assert.True(Time.timeScale == 1 && Active("loadingScreen"));
		Assert.Equal(13, Int("Money"));
		Play("frame");
		Assert.Equal("DriftArena", Application.loadedLevelName);
		Assert.False(Active("loadingScreen"));
		Play("call PauseMenu.ReturnMenu", "frame");
		Assert.Equal("Garage", Application.loadedLevelName);
	}

	[Fact]
	public void NothingIsCreditedBeforeGameOverOrOutsideDriftArena() {
		// Neither earnings before game over in DriftArena nor earnings after game over in Level1
		// reach Money.
		Play("scene DriftArena", "frame", "set CarDrifting.earnedMoney 12", "frame", "call PauseMenu.ReturnMenu", "frame");
		Play("scene Level1", "frame", "set CarDrifting.isGameOver true", "set CarDrifting.earnedMoney 12", "frame", "call PauseMenu.Restart", "frame");
		Assert.Equal(0, Int("Money"));
		Assert.Equal("Level1", Application.loadedLevelName);
	}

	// The three buttons' sprites, then the accelerometer and steering wheel settings.
	static string Controls() {
		var pause = Get<PauseMenu>();
		return string.Join(" ", pause.tiltControl.image.sprite.name, pause.steeringWheelControl.image.sprite.name, pause.buttonControl.image.sprite.name,
			RCC_Settings.Instance.useAccelerometerForSteering, RCC_Settings.Instance.useSteeringWheelForSteering);
	}

	[Fact]
	public void ControlTypeSetsSteeringAndSprites() {
		// block is cleared first so the test sees Control set it; the two-word type passes as one
		// argument.
		Play("scene Level1", "frame", "pref block 0", "call PauseMenu.Control Steering Wheel");
		Assert.Equal("tiltOff wheelOn buttonsOff False True", Controls());
		Assert.Equal(1, Int("block"));
		Play("call PauseMenu.Control Buttons");
		Assert.Equal("tiltOff wheelOff buttonsOn False False", Controls());
		Play("call PauseMenu.Control Tilt");
		Assert.Equal("tiltOn wheelOff buttonsOff True False", Controls());
		Assert.Equal("Tilt", PlayerPrefs.GetString("ControlType"));
	}

	[Fact]
	public void UnknownControlTypeChangesNothingButIsSaved() {
		// An unknown type keeps the Buttons sprites and settings and leaves block at 0, though the
		// name is still saved.
		Play("scene Level1", "frame", "call PauseMenu.Control Buttons", "pref block 0", "call PauseMenu.Control Joystick");
		Assert.Equal("tiltOff wheelOff buttonsOn False False", Controls());
		Assert.Equal("Joystick", PlayerPrefs.GetString("ControlType"));
		Assert.Equal(0, Int("block"));
	}

	[Fact]
	public void LinksOpenTheirAddresses() {
		var output = Play("scene Level1", "frame", "call PauseMenu.Advertisement", "call PauseMenu.RateUs", "call PauseMenu.Facebook");
		Assert.Contains("Opening https://play.google.com/store/apps/details?id=com.example.otherapp", output);
		Assert.Contains("?id=com.example.driftgame&hl=tr", output);
		Assert.Contains("Opening https://www.facebook.com/examplestudio/", output);
	}

	[Fact]
	public void AdCountdownFlagsAdsAndStandsStillWhilePaused() {
		Play("scene Level1", "frame");
		Assert.Equal(1, Int("block"));
		// After 421 frames of 0.25 s, the countdown shows 5 and block drops to 0.
		Play("frame 420");
		var counter = Get<counterInGame>();
		Assert.True(Active("sayac"));
		Assert.Equal(new object[] { 0, "Ad in .. 5" }, new object[] { Int("block"), counter.sayac.text });
		Play("key Escape", "frame 100");
		// Each of the 100 paused frames gets deltaTime 0.25 × 0 = 0, leaving the timer at 105.25,
		// which is 421 × 0.25.
		Assert.Equal(105.25f, counter.timer);
		Play("key Escape", "frame 20");
		Assert.Equal(1, Int("block"));
	}

	[Fact]
	public void CountdownTextInTurkishAndOtherLanguages() {
		// At 421 frames the Turkish text shows; a later language other than TR gives the English
		// text, which shows 4 four frames on.
		Play("pref Language TR", "scene Level1", "frame 421");
		Assert.Equal("5 saniye içinde reklam", Get<counterInGame>().sayac.text);
		Play("pref Language ALM", "frame 4");
		Assert.Equal("Ad in .. 4", Get<counterInGame>().sayac.text);
	}

	[Fact]
	public void InterstitialShowsWhenFlagged() {
		// The frame after the call lets the requested interstitial count as loaded, since IsLoaded
		// needs Time.frameCount past the request frame; showing the ad is expected to clear block.
		var output = Play("scene Garage", "frame", "call ReklamScript.showadsssss", "frame");
		Assert.Contains("[interstitial ad YOUR_INTERSTITIAL_AD_UNIT_ID shown full screen]", output);
		Assert.Equal(0, Int("block"));
		Assert.Contains("shown", Play("call ReklamScript.geçişiyükle", "frame", "pref block 1", "call ReklamScript.showads"));
		Assert.Equal(0, Int("block"));
	}

	[Fact]
	public void AdblockLoadsAndShowsNoInterstitial() {
		// With adblock saved, no interstitial is loaded or shown and block stays 1.
		var output = Play("pref adblock 1", "scene Garage", "frame", "pref block 1", "frame", "call ReklamScript.showads");
		Assert.DoesNotContain("interstitial", output);
		Assert.Equal(1, Int("block"));
	}

	[Fact]
	public void BannerLoadsAtTheBottom() {
		Assert.Contains("[banner ad YOUR_BANNER_AD_UNIT_ID, SmartBanner, at the Bottom]", Play("scene Level1", "frame"));
	}

	[Fact]
	public void RewardedVideoRewardsThePlayer() {
		// The second frame lets a video requested in the first count as loaded; showing it passes
		// the "coins" reward to its handler, which is expected to print the reward type.
		Assert.Contains("Ödül türü: coins", Play("scene Garage", "frame", "frame", "call ÖD.reklamiGosters"));
	}
}
