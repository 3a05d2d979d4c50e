/*
 * Drives the menus through Launch and Host as a player would, then checks what the scripts saved
 * in PlayerPrefs, which objects Shown finds, which sprites show and what Log captured from
 * printing. Each test first launches through Reset, Fresh or Nth, so static fields start over;
 * Reset(true) also deletes the saved keys, while Fresh(false) keeps them, which is how a later
 * launch on the same phone is played. The tests cover loading and saving settings, first and later
 * launches, button press and release, the back key, each options toggle, ads, Play Games, rating
 * and screen fitting.
 */
using UnityEngine;
using Xunit;
using static Launch;

public class MenuTests {
	[Fact]
	public void SavedSettingsComeBackAndTheFirstLoadWritesTheDefaults() {
		// The saved file is deleted first, so this LoadData is a first load, and the three asserts
		// show that it wrote the defaults of 1.
		Reset(true);
		SaveManager.LoadData();
		Assert.Equal(1, PlayerPrefs.GetInt("AudioEnabled"));
		Assert.Equal(1, PlayerPrefs.GetInt("MusicEnabled"));
		Assert.Equal(1, PlayerPrefs.GetInt("adsLocation"));
		SaveManager.bestScore = 12;
		SaveManager.musicEnabled = 0;
		SaveManager.adsLocation = 0;
		SaveManager.SaveData();
		// The static fields go back to their start values but the file stays, so the values below
		// can only come from what SaveData wrote; audioEnabled was left alone and comes back as 1.
		Reset(false);
		SaveManager.LoadData();
		Assert.Equal(12, SaveManager.bestScore);
		Assert.Equal(0, SaveManager.musicEnabled);
		Assert.Equal(0, SaveManager.adsLocation);
		Assert.Equal(1, SaveManager.audioEnabled);
	}

	[Fact]
	public void LaunchesShowTheMenuTheOtherGamesAndTheRatePrompt() {
		// The first launch on a new phone shows the main menu and no other-games panel; the second
		// launch shows that panel in place of the menu until its close button is clicked.
		Fresh();
		Assert.True(Shown("PlayNow") && Shown("Back"));
		Assert.False(Shown("closeOtherLORSADEX"));
		Fresh(false);
		Assert.True(Shown("closeOtherLORSADEX"));
		Assert.False(Shown("PlayNow") || Shown("Back"));
		Host.Click("closeOtherLORSADEX");
		Assert.True(Shown("PlayNow"));
		Assert.False(Shown("closeOtherLORSADEX") || Shown("RateThisApp2"));
		// Seven launches from a new phone: the rate prompt, absent on the second launch, is up by
		// the seventh.
		Nth(7);
		Assert.True(Shown("RateThisApp2"));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void OnlyButtonsReactAndOnRelease(bool touch) {
		Fresh(true, touch);
		// Pressing only scales the button to 1.015 and does nothing else; the release sets the
		// scale back to 1 and acts, hiding Back. The test is run with mouse input and with touch
		// input.
		Transform back = GameObject.Find("Back").transform;
		Host.Press("Back");
		Assert.Equal(1.015f, back.localScale.x, 4);
		Assert.True(Shown("Back"));
		Host.Release();
		Assert.Equal(1f, back.localScale.x, 4);
		Assert.False(Shown("Back"));

		// A tap at (240, 700), near the top middle of the camera stub's 480 by 800 screen, must
		// not stop the Options click that follows from working.
		Host.PressAt(new Vector3(240, 700, 0));
		Host.Release();
		Host.Click("Options");
		// A button whose tag is changed to Untagged is still found and clicked, but it no longer
		// reacts and prints nothing.
		GameObject.Find("BackOptions").tag = "Untagged";
		// Log() empties the capture, so the next Log() holds only what was printed after it.
		Log();
		Host.Click("BackOptions");
		Assert.True(Shown("BackOptions"));
		Assert.Equal("", Log());
	}

	[Fact]
	public void MenusAndTheBackKey() {
		Fresh();
		// Clicking PlayNow while Back is still shown leaves the menu up; the other tests click
		// Back first.
		Host.Click("PlayNow");
		Assert.True(Shown("PlayNow"));
		Host.Click("Back");
		Host.Click("Options");
		Assert.False(Shown("PlayNow"));
		Host.Click("BackOptions");
		Assert.True(Shown("PlayNow"));
		Assert.False(Shown("BackOptions"));
		Host.Click("Options");
		// Escape from the options menu goes back to the main menu; Escape from the main menu sets
		// Engine.quit.
		Host.Key(KeyCode.Escape);
		Assert.True(Shown("PlayNow") && !Engine.quit);
		Host.Key(KeyCode.Escape);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void SoundEffectsOffAreSavedAndSilent() {
		Fresh();
		Host.Click("Back");
		Host.Click("Options");
		Log();
		// With sound effects off, AudioEnabled is saved as 0, the BackOptions click prints no
		// menuClickClip, and the toggle shows sprite AudioEnabler1 when the menu reopens.
		Host.Click("AudioEnabler");
		Host.Click("BackOptions");
		Assert.Equal(0, PlayerPrefs.GetInt("AudioEnabled"));
		Assert.DoesNotContain("menuClickClip", Log());
		Host.Click("Options");
		Assert.Equal("AudioEnabler1", Sprite("AudioEnabler"));
	}

	[Fact]
	public void MusicOffAndOnIsSaved() {
		Fresh();
		Host.Click("Back");
		Host.Click("Options");
		// Each click flips MusicEnabled and the sprite; turning music back on prints the menuMusic
		// sound line.
		Host.Click("MusicEnabler");
		Assert.Equal(0, PlayerPrefs.GetInt("MusicEnabled"));
		Assert.Equal("MusicEnabler1", Sprite("MusicEnabler"));
		Log();
		Host.Click("MusicEnabler");
		Assert.Equal(1, PlayerPrefs.GetInt("MusicEnabled"));
		Assert.Equal("MusicEnabler0", Sprite("MusicEnabler"));
		Assert.Contains("sound: menuMusic", Log());
	}

	[Fact]
	public void ColourBlindMarkersShowAndAreSaved() {
		Fresh();
		Host.Click("Back");
		Host.Click("Options");
		Assert.False(Shown("cbYellow"));
		// One click shows all four colour markers at once and saves colorBlind as 1.
		Host.Click("ColorBlind");
		Assert.True(Shown("cbYellow") && Shown("cbRed") && Shown("cbGreen") && Shown("cbBlue"));
		Assert.Equal(1, PlayerPrefs.GetInt("colorBlind"));
	}

	[Fact]
	public void TheBannerMovesShowsInPlayAndHidesInTheMenu() {
		Fresh();
		Host.Click("Back");
		Host.Click("Options");
		// One click saves adsLocation as 0 (the default is 1). The banner is then reported at Top
		// when shown in play, when hidden after Escape, and when loaded on the next launch, which
		// reads the saved value.
		Host.Click("AdsLocation");
		Assert.Equal(0, PlayerPrefs.GetInt("adsLocation"));
		Host.Click("BackOptions");
		Log();
		Host.Click("PlayNow");
		Assert.Contains("banner: shown at Top", Log());
		Host.Key(KeyCode.Escape);
		Host.Frames(1);
		Assert.True(Shown("PlayNow"));
		Assert.Contains("banner: hidden at Top", Log());
		Fresh(false);
		Assert.Contains("banner: loaded at Top", Log());
	}

	[Fact]
	public void RemoveAdsStaysUnpaidUnlessBought() {
		Fresh();
		Host.Click("Back");
		Host.Click("Options");
		// Without a purchase, clicking NoAds records nothing and the banner still shows in play.
		Host.Click("NoAds");
		Assert.Equal(0, Unibiller.GetPurchaseCount("removeads"));
		Host.Click("BackOptions");
		Host.Click("PlayNow");
		Assert.Contains("banner: shown", Log());

		// Reset and Start in place of Fresh, so the purchase is recorded after the static fields
		// are reset and before the scene is built; the options then show noAdsThanks in place of
		// the ad buttons, and no banner shows in play.
		Reset(true);
		Unibiller.RecordPurchase("removeads");
		Start();
		Host.Click("Back");
		Host.Click("Options");
		Assert.True(Shown("noAdsThanks"));
		Assert.False(Shown("AdsLocation") || Shown("NoAds"));
		Host.Click("BackOptions");
		Host.Click("PlayNow");
		Assert.DoesNotContain("banner: shown", Log());
	}

	[Fact]
	public void PlayGamesSignInAndTheBoards() {
		Fresh();
		Host.Click("Back");
		Host.Click("Options");
		Log();
		// The first click signs in and saves GplusEnabled as 1; the second signs out and saves 0.
		Host.Click("GPlusToggle");
		Assert.Equal(1, PlayerPrefs.GetInt("GplusEnabled"));
		Assert.Contains("signed in", Log());
		Host.Click("GPlusToggle");
		Assert.Equal(0, PlayerPrefs.GetInt("GplusEnabled"));
		Assert.Contains("signed out", Log());
		Host.Click("BackOptions");
		// After signing out, the first LeaderBoards click sets gPlusEnabled to 1 without showing
		// the board; only the second click shows it.
		Host.Click("LeaderBoards");
		Assert.Equal(1, SaveManager.gPlusEnabled);
		Assert.DoesNotContain("leaderboard shown", Log());
		Host.Click("LeaderBoards");
		Assert.Contains("leaderboard shown", Log());
	}

	[Fact]
	public void RatingAndLinks() {
		// By the seventh launch the rate prompt is up; rating it opens the store page, saves
		// RatedAlready and hides the prompt.
		Nth(7);
		Host.Click("RateThisApp2");
		Assert.Contains("open: market://details?id=com.LORSADEX.colorcatch", Log());
		Assert.Equal(1, PlayerPrefs.GetInt("RatedAlready"));
		Assert.False(Shown("RateThisApp2"));
		SaveManager.bestScore = 42;
		// Closing the other-games panel makes TweetScore reachable; the tweet text carries
		// bestScore, with spaces written as +.
		Host.Click("closeOtherLORSADEX");
		Host.Click("TweetScore");
		Assert.Contains("I+scored+42+in", Log());
	}

	[Fact]
	public void ScreenFitAndTheSmallParts() {
		Reset(true);
		// Scene.Build and Frames(1) in place of Start, so that a setting can change between the
		// build and the first frame: a scale3x5 of 2 gives a background scale of 12, and a camera
		// 800 pixels wide in place of 480 gives 9.
		Scene.Build(false);
		GameObject.Find("ResolutionManager").GetComponent<ResolutionManager>().scale3x5 = 2;
		Host.Frames(1);
		Assert.Equal(12f, GameObject.Find("background").transform.localScale.x, 3);
		Reset(true);
		Scene.Build(false);
		Camera.main.pixelWidth = 800;
		Host.Frames(1);
		Assert.Equal(9f, GameObject.Find("background").transform.localScale.x, 3);

		// One more frame writes the best score into its text and turns logoChar by one degree.
		SaveManager.bestScore = 7;
		Transform logo = GameObject.Find("logoChar").transform;
		float angle = logo.localEulerAngles.z;
		Host.Frames(1);
		Assert.Equal("7", GameObject.Find("bestScore").GetComponent<TextMesh>().text);
		Assert.Equal(angle + 1, logo.localEulerAngles.z, 3);

		Gameplay play = GameObject.Find("Gameplay").GetComponent<Gameplay>();
		// scoreVisible, made active by hand, ends up on the UI sorting layer at order 5 once play
		// has started.
		play.scoreVisible.SetActive(true);
		Host.Click("Back");
		Host.Click("PlayNow");
		Host.Frames(1);
		Renderer score = play.scoreVisible.GetComponent<Renderer>();
		Assert.Equal("UI", score.sortingLayerName);
		Assert.Equal(5, score.sortingOrder);

		// A falling circle made 20 units up still exists after 1.9 seconds and is gone by 2.1.
		GameObject circle = (GameObject)Object.Instantiate(play.fallingCircle, new Vector3(0, 20, 0), Quaternion.identity);
		Host.Wait(1.9f);
		Assert.True(circle);
		Host.Wait(0.2f);
		Assert.False(circle);
	}
}
