/*
 * Drives the menus, options screen, prompts and ad banner, and keeps the on-screen toggles in step
 * with the values saved by SaveManager. Start loads and saves the launch count, activates Play
 * Games, picks which panel shows first, builds a hidden banner and opens at most one first-run or
 * rate prompt. Button presses arrive by object name in ButtonPressed, which InputManager calls
 * when a held button is released; most cases switch panels, flip a toggle sprite and persist the
 * new value. The static flags are shared with other scripts, and Update polls the Escape key and
 * backFromTheGame every frame.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using GoogleMobileAds.Api;
using Unibill;
using System.Collections.Generic;

public class GUIManager : MonoBehaviour {
	public GameObject mainMenu,
			optionsMenu,
			gameGUI,
			otherLORSADEX,
			scoreVisible,
			googlePlus,
			rateThisApp;

	/// <summary>
	/// Shared across scripts: questionOpen is true while the Google Plus or rate prompt is up and
	/// blocks the guarded buttons; disableTouch makes InputManager ignore new presses;
	/// backFromTheGame is polled and cleared by Update.
	/// </summary>
	public static bool backFromTheGame = false,
			questionOpen, disableTouch;

	/// <summary>
	/// For the Google Plus, color-blind, audio and music toggles, sprite index 0 is the on state
	/// and index 1 the off state, matching the 1 and 0 values in SaveManager; the toggle methods
	/// read the current sprite to decide which way to flip.
	/// </summary>
	public SpriteRenderer GPlusToggleButton;
	public Sprite[] GPlusToggleButtonTextures;

	public SpriteRenderer ColorBlindToggleButton;
	public Sprite[] ColorBlindToggleButtonTextures;

	public GameObject cbYellow, cbRed, cbBlue, cbGreen;

	public SpriteRenderer audioButton;
	public Sprite[] audioButtonTextures;

	public SpriteRenderer musicButton;
	public Sprite[] musicButtonTextures;

	public Transform noAds;
	public Transform noAdsThanks;

	public TextMesh playerBestScoreText;

	/// <summary>
	/// Built hidden in Start and rebuilt by AdsLocation; the go and play buttons show it unless
	/// removeads has been bought, and Update hides it again on return from a game.
	/// </summary>
	private BannerView bannerView;

	public SpriteRenderer adsLocationButton;
	/// <summary>
	/// Index 0 stands for adsLocation 1 (banner at the bottom) and index 1 for adsLocation 0
	/// (banner at the top).
	/// </summary>
	public Sprite[] adsLocationButtonTextures;

	public Color[] charColor;
	public static Color currentColor;

	public SpriteRenderer hat;
	public Sprite[] hats;

	public GameObject logoChar;

	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 60;

		// Must come first: every later check in Start reads the loaded SaveManager fields.
		SaveManager.LoadData();

		// Hides both prompt panels and clears questionOpen before the checks below decide which
		// prompt, if any, to reopen.
		QuestionsOFF();
		questionOpen = false;

		// Counting and saving before the checks below means the very first launch sees timesOpened
		// == 1, and the seventh launch is the first to reach the rate-prompt threshold.
		SaveManager.timesOpened++;
		SaveManager.SaveData();

		//enable debug log when needed
		PlayGamesPlatform.DebugLogEnabled = true;
		
		//initialize google play services
		PlayGamesPlatform.Activate();
		
		// On the first launch the main menu shows straight away. On later launches the
		// otherLORSADEX panel shows first, and HideOtherLORSADEX brings up the main menu.
		if (SaveManager.timesOpened == 1) {
			mainmenuON();
			optionsOFF();
			gameGUIOFF();
			
			otherLORSADEX.gameObject.SetActive(false);
		} else {
			otherLORSADEX.gameObject.SetActive(true);
			
			mainmenuOFF();
			optionsOFF();
			gameGUIOFF();
		}
		
		// The banner is created hidden; it only appears once a game starts.
		CreateBannerAtSavedLocation();
		
		//unibill
		Unibiller.onBillerReady += (state) => {
			if (state == UnibillState.SUCCESS) {
				// Billing is available
			}
		};
		
		const List<ProductDefinition> productDefinitions = null;
		Unibiller.Initialise(productDefinitions);
		
		// Signs in at launch only if the player has left Google Plus on; the result is ignored.
		if (SaveManager.gPlusEnabled != 0) {
			Social.localUser.Authenticate ((bool success) => { } );
		}
		
		// First launch with Google Plus off: open the sign-in prompt, which blocks the guarded
		// buttons until a Back or GPlusToggle press calls QuestionsOFF.
		if (SaveManager.timesOpened == 1 && SaveManager.gPlusEnabled == 0) {
			questionOpen = true;
			googlePlus.gameObject.SetActive(true);
		}
		
		// From the seventh launch on, the rate prompt reopens on every launch until ratedAlready
		// becomes 1 through rating or BackRate.
		if (SaveManager.timesOpened >= 7 && SaveManager.ratedAlready == 0) {
			questionOpen = true;
			rateThisApp.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Dispatches on the GameObject name of the released button; a name with no case does nothing.
	/// Cases guarded by questionOpen are ignored while a prompt is up, so only unguarded cases such
	/// as Back, BackRate, RateThisApp2 and GPlusToggle respond then.
	/// </summary>
	public void ButtonPressed(string name) {
		switch (name) {
		case "GoButton":
			if (!questionOpen) {
				Gameplay.goButtonActivated = true;

				// The banner appears only while removeads has no recorded purchase.
				if (Unibiller.GetPurchaseCount("removeads") < 1) {
					bannerView.Show();
				}
			}
			break;
		case "Options":
			if (!questionOpen) {
				// Redraws the option sprites from the saved values before the options panel is
				// shown.
				ToggleRefresh();
				
				mainmenuOFF();
				optionsON();
				
				AudioManager.Instance.PlayMenuClick();
			}
			break;
		case "RestorePurchase":
			AudioManager.Instance.PlayMenuClick();
			Unibiller.restoreTransactions();
			ToggleRefresh();
			break;
		case "Back":
			AudioManager.Instance.PlayMenuClick();
			QuestionsOFF();
			break;
		case "BackRate":
			AudioManager.Instance.PlayMenuClick();
			// Declining the prompt also counts as rated, and is saved at once.
			SaveManager.ratedAlready = 1;
			SaveManager.SaveData();
			QuestionsOFF();
			break;
		case "BackOptions":
			AudioManager.Instance.PlayMenuClick();
			ToggleRefresh();
			QuestionsOFF();
			mainmenuON();
			optionsOFF();
			break;
		case "BackFromGame":
			if (!questionOpen) {
				// Only signals the gameplay script through Gameplay.backToMainCheck; the menu
				// panels are switched by Update once backFromTheGame is set.
				Gameplay.backToMainCheck = true;

				BackFromGame();
				AudioManager.Instance.PlayMenuClick();
			}
			break;
		case "PlayNow":
			if (!questionOpen) {
				AudioManager.Instance.PlayMenuClick();

				// StartGame swaps the main menu for the game GUI before the gameplay flag is
				// raised.
				StartGame();
				Gameplay.goButtonActivated = true;

				if (Unibiller.GetPurchaseCount("removeads") < 1) {
					bannerView.Show();
				}
			}
			break;
		case "AudioEnabler":
			// The state change lives in AudioManager; AudioToggle only flips the button sprite, so
			// the two stay in step only if the sprite already matched the state.
			AudioManager.Instance.ChangeAudioState();
			AudioManager.Instance.PlayMenuClick();
			
			AudioToggle();
			break;
		case "MusicEnabler":
			AudioManager.Instance.ChangeMusicState();
			AudioManager.Instance.PlayMenuClick();
			
			MusicToggle();
			break;
		case "LeaderBoards":
			if (!questionOpen) {
				LeaderBoards();
			}
			break;
		case "Achievements":
			if (!questionOpen) {
				Achievements();
			}
			break;
		case "RateThisApp":
			if (!questionOpen) {
				RateThisApp();
				QuestionsOFF();
			}
			break;
		case "RateThisApp2":
			// Unlike RateThisApp, this case has no questionOpen check, so it works while the rate
			// prompt is open.
			RateThisApp2();
			QuestionsOFF();
			break;
		case "NoAds":
			if (!questionOpen) {
				if (Unibiller.GetPurchaseCount("removeads") < 1) {
					Unibiller.initiatePurchase("removeads");
				}
				
				ToggleRefresh();
				QuestionsOFF();
			}
			break;
		case "GPlusToggle":
			// ToggleRefresh runs first so GPlusToggle flips from the saved state rather than from
			// a stale sprite.
			ToggleRefresh();
			
			GPlusToggle();
			QuestionsOFF();
			
			AudioManager.Instance.PlayMenuClick();
			break;
		case "ColorBlind":
			ToggleRefresh();
			ColorBlind();
			AudioManager.Instance.PlayMenuClick();
			break;
		case "Twitter":
			Application.OpenURL("http://twitter.com/cysanex");
			break;
		case "TweetScore":
			// The score text is URL-escaped before being appended as the tweet's text parameter.
			Application.OpenURL("http://twitter.com/intent/tweet?text=" + WWW.EscapeURL("I scored " + SaveManager.bestScore + 
			                                                                             " in Color Catch by @cysanex #android " +
			                                                                             "https://game.example/download"));
			break;
		case "Website":
			Application.OpenURL("http://play.google.com/store/apps/developer?id=Cysanex+Studios");
			break;
		case "closeOtherLORSADEX":
			AudioManager.Instance.PlayMenuClick();
			
			HideOtherLORSADEX();
			break;
		case "AdsLocation":
			AdsLocation();
			break;
		case "SpinLeft":
			// Only one spin at a time: a press is ignored while either turning flag is set.
			if (!Gameplay.turningLeft && !Gameplay.turningRight) {
				Gameplay.turningLeft = true;
				AudioManager.Instance.PlayWhoosh();
			}
			break;
		case "SpinRight":
			if (!Gameplay.turningLeft && !Gameplay.turningRight) {
				Gameplay.turningRight = true;
				AudioManager.Instance.PlayWhoosh();
			}
			break;
		}
	}

	/// <summary>
	/// Builds the banner at the saved position (1 bottom, 0 top) and hides it right after the load
	/// request so nothing shows in the menus.
	/// </summary>
	void CreateBannerAtSavedLocation() {
		//bottom
		if (SaveManager.adsLocation == 1) {
			// Create a 320x50 banner at the bottom of the screen.
			bannerView = new BannerView("YOUR_ADMOB_BANNER_AD_UNIT_ID", AdSize.Banner, AdPosition.Bottom);
			// Create an ad request with the test devices.
			AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID_1").AddTestDevice("YOUR_TEST_DEVICE_ID_2").Build();
			// Load the banner with the request.
			bannerView.LoadAd(request);
			bannerView.Hide();
		}
		
		//top
		if (SaveManager.adsLocation == 0) {
			// Create a 320x50 banner at the top of the screen.
			bannerView = new BannerView("YOUR_ADMOB_BANNER_AD_UNIT_ID", AdSize.Banner, AdPosition.Top);
			// Create an ad request with the test devices.
			AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID_1").AddTestDevice("YOUR_TEST_DEVICE_ID_2").Build();
			// Load the banner with the request.
			bannerView.LoadAd(request);
			bannerView.Hide();
		}
	}
	
	void AdsLocation() {
		// The old banner is destroyed before a new one is made, so only one banner object exists
		// at a time.
		if (bannerView != null) bannerView.Destroy();
		// The current sprite decides the direction: index 1 (top) switches to bottom and stores 1,
		// anything else switches to top and stores 0; either way the new banner starts hidden and
		// the choice is saved.
		if (adsLocationButton.sprite == adsLocationButtonTextures[1]) {
			adsLocationButton.sprite = adsLocationButtonTextures[0];
			SaveManager.adsLocation = 1;
			
			// Create a 320x50 banner at the bottom of the screen.
			bannerView = new BannerView("YOUR_ADMOB_BANNER_AD_UNIT_ID", AdSize.Banner, AdPosition.Bottom);
			// Create an ad request with the test devices.
			AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID_1").AddTestDevice("YOUR_TEST_DEVICE_ID_2").Build();
			// Load the banner with the request.
			bannerView.LoadAd(request);
			bannerView.Hide();
			SaveManager.SaveData();
		} else {
			adsLocationButton.sprite = adsLocationButtonTextures[1];
			SaveManager.adsLocation = 0;
			
			// Create a 320x50 banner at the top of the screen.
			bannerView = new BannerView("YOUR_ADMOB_BANNER_AD_UNIT_ID", AdSize.Banner, AdPosition.Top);
			// Create an ad request with the test devices.
			AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID_1").AddTestDevice("YOUR_TEST_DEVICE_ID_2").Build();
			// Load the banner with the request.
			bannerView.LoadAd(request);
			bannerView.Hide();
			SaveManager.SaveData();
		}
	}
	
	/// <summary>
	/// Closes the panel shown on second and later launches and brings up the main menu, which also
	/// refreshes the toggles.
	/// </summary>
	void HideOtherLORSADEX() {
		otherLORSADEX.gameObject.SetActive(false);
		mainmenuON();
		optionsOFF();
		gameGUIOFF();
	}

	void StartGame() {
		mainmenuOFF();

		gameGUION();
	}

	/// <summary>
	/// Redraws every options control from SaveManager and the removeads purchase count; the toggle
	/// methods depend on this because they decide by the current sprite.
	/// </summary>
	void ToggleRefresh() {
		// GooglePlus Toggle
		if (SaveManager.gPlusEnabled == 1) {
			GPlusToggleButton.sprite = GPlusToggleButtonTextures[0];
		} else {
			GPlusToggleButton.sprite = GPlusToggleButtonTextures[1];
		}
		
		// Audio
		if (SaveManager.audioEnabled == 1) {
			audioButton.sprite = audioButtonTextures[0];
		} else {
			audioButton.sprite = audioButtonTextures[1];
		}
		
		// Music
		if (SaveManager.musicEnabled == 1) {
			musicButton.sprite = musicButtonTextures[0];
		} else {
			musicButton.sprite = musicButtonTextures[1];
		}
		
		//adsLocation
		if (Unibiller.GetPurchaseCount("removeads") < 1) {
			if (SaveManager.adsLocation == 1) {
				adsLocationButton.sprite = adsLocationButtonTextures[0];
			} else {
				adsLocationButton.sprite = adsLocationButtonTextures[1];
			}
		}
		
		// ColorBlindMode
		if (SaveManager.colorBlind == 1) {
			ColorBlindToggleButton.sprite = ColorBlindToggleButtonTextures[0];
			
			cbYellow.gameObject.SetActive(true);
			cbRed.gameObject.SetActive(true);
			cbBlue.gameObject.SetActive(true);
			cbGreen.gameObject.SetActive(true);
		} else {
			ColorBlindToggleButton.sprite = ColorBlindToggleButtonTextures[1];
			
			cbYellow.gameObject.SetActive(false);
			cbRed.gameObject.SetActive(false);
			cbBlue.gameObject.SetActive(false);
			cbGreen.gameObject.SetActive(false);
		}
		
		// ads
		if (Unibiller.GetPurchaseCount("removeads") >= 1) {
			noAds.gameObject.SetActive(false);
			noAdsThanks.gameObject.SetActive(true);
			adsLocationButton.gameObject.SetActive(false);
		} else {
			noAds.gameObject.SetActive(true);
			noAdsThanks.gameObject.SetActive(false);
		}
	}

#region ColorBlind
	/// <summary>
	/// Flips from whatever the sprite shows, then shows or hides the cb markers and saves 1 for on
	/// or 0 for off.
	/// </summary>
	public void ColorBlind() {
		if (ColorBlindToggleButton.sprite == ColorBlindToggleButtonTextures[1]) {
			ColorBlindToggleButton.sprite = ColorBlindToggleButtonTextures[0];
			
			cbYellow.gameObject.SetActive(true);
			cbRed.gameObject.SetActive(true);
			cbBlue.gameObject.SetActive(true);
			cbGreen.gameObject.SetActive(true);

			SaveManager.colorBlind = 1; //turned ON
			SaveManager.SaveData();
		} else {
			ColorBlindToggleButton.sprite = ColorBlindToggleButtonTextures[1];
			
			cbYellow.gameObject.SetActive(false);
			cbRed.gameObject.SetActive(false);
			cbBlue.gameObject.SetActive(false);
			cbGreen.gameObject.SetActive(false);

			SaveManager.colorBlind = 0; //turned OFF
			SaveManager.SaveData();
		}
	}
#endregion

#region GooglePlus
	/// <summary>
	/// Sprite index 1 (off) switches on: stores 1 and starts a sign-in whose result is ignored;
	/// otherwise signs out of Play Games and stores 0. Both branches save immediately.
	/// </summary>
	public void GPlusToggle() {
		if (GPlusToggleButton.sprite == GPlusToggleButtonTextures[1]) {
			GPlusToggleButton.sprite = GPlusToggleButtonTextures[0];
			SaveManager.gPlusEnabled = 1;
			
			Social.localUser.Authenticate ((bool success) => { } );
			Debug.Log("GooglePlus Logging In Toggle");
			SaveManager.SaveData();
		} else {
			GPlusToggleButton.sprite = GPlusToggleButtonTextures[1];
			
			PlayGamesPlatform.Instance.SignOut();
			Debug.Log("GooglePlus SIGN OUT");
			SaveManager.gPlusEnabled = 0;
			SaveManager.SaveData();
		}
	}
#endregion

#region RateThisApp
	/// <summary>
	/// Opens the store page and marks the app rated, so Start stops showing the rate prompt.
	/// </summary>
	public void RateThisApp() {
		Application.OpenURL("market://details?id=com.LORSADEX.colorcatch");
		SaveManager.ratedAlready = 1;
		SaveManager.SaveData();
	}
	
	/// <summary>
	/// Same steps as RateThisApp; ButtonPressed calls it without the questionOpen check.
	/// </summary>
	public void RateThisApp2() {
		Application.OpenURL("market://details?id=com.LORSADEX.colorcatch");
		SaveManager.ratedAlready = 1;
		SaveManager.SaveData();
	}
#endregion

#region ToggleSoundAndMusic
	/// <summary>
	/// Flips only the sprite; the audio state itself is changed by AudioManager before
	/// ButtonPressed calls this.
	/// </summary>
	public void AudioToggle() {
		if (audioButton.sprite == audioButtonTextures[1]) {
			audioButton.sprite = audioButtonTextures[0];
			
		} else {
			audioButton.sprite = audioButtonTextures[1];
		}
	}

	public void MusicToggle() {
		if (musicButton.sprite == musicButtonTextures[1]) {
			musicButton.sprite = musicButtonTextures[0];
		} else {
			musicButton.sprite = musicButtonTextures[1];
		}
	}
#endregion
	
#region LeaderBoardsAchievements
	/// <summary>
	/// With Google Plus off, the press turns it on through GPlusToggle instead of opening the
	/// board, so a second press is needed to see it.
	/// </summary>
	public void LeaderBoards() {
		if (SaveManager.gPlusEnabled != 0) {
			Social.ShowLeaderboardUI();
		} else {
			GPlusToggle();
		}
	}
	
	public void Achievements() {
		if (SaveManager.gPlusEnabled != 0) {
			Social.ShowAchievementsUI();
		} else {
			GPlusToggle();
		}
	}
#endregion

#region Control_GUI instantiating
	/// <summary>
	/// Showing the main menu always refreshes the toggles, so every path back to the menu redraws
	/// them.
	/// </summary>
	public void mainmenuON() {
		mainMenu.gameObject.SetActive (true);
		ToggleRefresh();
	}

	public void mainmenuOFF() {
		mainMenu.gameObject.SetActive (false);
	}

	public void optionsON() {
		optionsMenu.gameObject.SetActive (true);
	}

	public void optionsOFF() {
		optionsMenu.gameObject.SetActive (false);
	}

	public void gameGUION() {
		gameGUI.gameObject.SetActive(true);
	}
	
	public void gameGUIOFF() {
		gameGUI.gameObject.SetActive(false);
	}

	public static void BackFromGame() {
	}
#endregion

	/// <summary>
	/// Hides both prompts and clears questionOpen, which unblocks the guarded buttons.
	/// </summary>
	public void QuestionsOFF() {
		googlePlus.gameObject.SetActive(false);
		rateThisApp.gameObject.SetActive(false);

		questionOpen = false;
	}

	// Update is called once per frame
	void Update () {
		// Escape on the main menu quits, on the options panel returns to the main menu, and during
		// a game asks the gameplay script to go back.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (mainMenu.gameObject.activeSelf)
				Application.Quit();
			if (optionsMenu.gameObject.activeSelf) {
				QuestionsOFF();
				mainmenuON();
				optionsOFF();
			}
			if (gameGUI.gameObject.activeSelf) {
				Gameplay.backToMainCheck = true;
			}
		}
		
		// backFromTheGame is only cleared here; once it is set, the banner is hidden and the main
		// menu restored a single time.
		if (backFromTheGame) {
			// Hide Ads
			bannerView.Hide();
			
			mainmenuON();
			optionsOFF();
			gameGUIOFF();
			
			backFromTheGame =false;
		}
	}
}
