/*
 * Holds the game's persistent settings and counters as static ints and mirrors them to
 * PlayerPrefs. LoadData must run before the values are read; SaveData writes every field and
 * flushes, so callers save after each change. Most of the ints act as flags, with 1 for on and 0
 * for off.
 */
using UnityEngine;

public static class SaveManager {
	/// <summary>
	/// The initializers are the first-launch defaults: adsLocation 1, audioEnabled and musicEnabled
	/// 1, and 0 for every other field.
	/// </summary>
	public static int showAd,
			adsDisabled,
			adsLocation = 1,
			hat09,
			hat10,
			hat15,
			hat18,
			hat22,
			randChar,
			charColor,
			charHat,
			colorBlind,
			timesOpened,
			gamesPlayed,
			totalPoints,
			bestScore,
			rateThisApp,
			ratedAlready;

	public static int gPlusEnabled;

	// Public Key
	public static string publicKey = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";

	public static int audioEnabled = 1;
	public static int musicEnabled = 1;

	//Load data from PlayerPrefs
	public static void LoadData() {
		// The FirstTime key marks that SaveData has run at least once; without it the defaults are
		// written instead of read, so PlayerPrefs holds a full set of keys afterwards.
		if (!PlayerPrefs.HasKey("FirstTime")) {
			SaveData();
		} else {
			// PlayerPrefs.GetInt returns 0 for a key that was never written, so a key added later
			// reads as 0 on existing installs, not as its initializer; audioEnabled would then
			// load as off.
			colorBlind = PlayerPrefs.GetInt("colorBlind");
			showAd = PlayerPrefs.GetInt("showAd"); //isn't used at the moment
			hat09 = PlayerPrefs.GetInt("hat09");
			hat10 = PlayerPrefs.GetInt("hat10");
			hat15 = PlayerPrefs.GetInt("hat15");
			hat18 = PlayerPrefs.GetInt("hat18");
			hat22 = PlayerPrefs.GetInt("hat22");
			randChar = PlayerPrefs.GetInt("randChar");
			charColor = PlayerPrefs.GetInt("charColor");
			charHat = PlayerPrefs.GetInt("charHat");
			adsLocation = PlayerPrefs.GetInt("adsLocation");
			timesOpened = PlayerPrefs.GetInt("Times Opened");
			gamesPlayed = PlayerPrefs.GetInt("Games Played");
			totalPoints = PlayerPrefs.GetInt("Total Points");
			bestScore = PlayerPrefs.GetInt("Best Score");
			rateThisApp = PlayerPrefs.GetInt("RateThisApp");
			ratedAlready = PlayerPrefs.GetInt("RatedAlready");
			audioEnabled = PlayerPrefs.GetInt("AudioEnabled");
			musicEnabled = PlayerPrefs.GetInt("MusicEnabled");
			gPlusEnabled = PlayerPrefs.GetInt("GplusEnabled");
			adsDisabled = PlayerPrefs.GetInt("AdsDisabled");
		}
	}

	//Save data in PlayerPrefs
	public static void SaveData() {
		// Key strings must match the ones in LoadData exactly, spaces and case included, as in
		// Times Opened and GplusEnabled.
		PlayerPrefs.SetInt("FirstTime", 1);
		PlayerPrefs.SetInt("showAd", showAd);
		PlayerPrefs.SetInt("colorBlind", colorBlind);
		PlayerPrefs.SetInt("hat09", hat09);
		PlayerPrefs.SetInt("hat10", hat10);
		PlayerPrefs.SetInt("hat15", hat15);
		PlayerPrefs.SetInt("hat18", hat18);
		PlayerPrefs.SetInt("hat22", hat22);
		PlayerPrefs.SetInt("randChar", randChar);
		PlayerPrefs.SetInt("charColor", charColor);
		PlayerPrefs.SetInt("charHat", charHat);
		PlayerPrefs.SetInt("adsLocation", adsLocation);
		PlayerPrefs.SetInt("Times Opened", timesOpened);
		PlayerPrefs.SetInt("Games Played", gamesPlayed);
		PlayerPrefs.SetInt("Total Points", totalPoints);
		PlayerPrefs.SetInt("Best Score", bestScore);
		PlayerPrefs.SetInt("RateThisApp", rateThisApp);
		PlayerPrefs.SetInt("RatedAlready", ratedAlready);
		PlayerPrefs.SetInt("AudioEnabled", audioEnabled);
		PlayerPrefs.SetInt("MusicEnabled", musicEnabled);
		PlayerPrefs.SetInt("GplusEnabled", gPlusEnabled);
		PlayerPrefs.SetInt("AdsDisabled", adsDisabled);
		// Flushes to disk right away instead of waiting for the app to quit.
		PlayerPrefs.Save();
	}
}
