/*
 * Runs one round of the colour wheel game. RoundReset starts a round, and falling circles then
 * spawn from the top at a rate and speed that rise with each spawn. The wheel turns a quarter turn
 * when asked, and when a collision is flagged, RoundEnd breaks the wheel apart, saves the best
 * score and reports to Google Play Games. Most control passes through public static flags that
 * Update polls every frame. After a round ends, Update delays the replay and back buttons and,
 * unless ads were bought off, counts ended rounds in SaveManager.showAd to decide when to show an
 * interstitial.
 */
using UnityEngine;

public class Gameplay : MonoBehaviour {

	//These are other objects we want our script to be able to see, besides the main camera.
	
	public GameObject mainCamera;
	public GameObject replayButton;
	public GameObject backButton;
	public GameObject GameMusicPlayer;
	public GameObject scoreVisible;
	


	public GameObject highScoreVisible;

	//The text meshes you are going to be assigning

	public TextMesh playerScoreText;
	public TextMesh playerHighScoreText;



	//Variables
	public static bool goButtonActivated;
	/// <summary>
	/// These are public static, so they can be raised without a reference to this component; Update
	/// acts on them each frame.
	/// </summary>
	public static bool fromMain2; 
	public static bool gameOn;
	public static bool collided;
	public static bool doubleCheck;
	public static bool backToMainCheck;

	
	public static int playerScore;
	public static int playerBestScore;
	/// <summary>
	/// Starts at 0.04, rises on each spawn, and RoundReset puts it back to 0.04.
	/// </summary>
	public static float fallSpeed = 0.04f;
	
	//these are variables we "keep alive" but alter depending on the desired results.
	private bool doItOnce = true;
	/// <summary>
	/// Seconds between spawns. It is lowered on each spawn and reset to 2.0 by RoundReset.
	/// </summary>
	private float dropFrequency = 2.0f;






    private void Shrink() {
		// Starts the delayed button reveal handled at the top of Update.
		timedButtonsOn = true;

	}

	
	
	void Start() {


        // The interstitial is created and loaded only when the remove-ads purchase has not been
        // made.
        if (Unibiller.GetPurchaseCount("removeads") < 1)
        {
            this.interstitial = new GoogleMobileAds.Api.InterstitialAd("YOUR_ADMOB_INTERSTITIAL_ID");

            GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().AddTestDevice("TEST_DEVICE_ID_1").AddTestDevice("TEST_DEVICE_ID_2").Build();

            interstitial.LoadAd(request);

        }
		
		backButton.gameObject.SetActive(false);
		scoreVisible.gameObject.SetActive(false);
		highScoreVisible.gameObject.SetActive(false);
            replayButton.gameObject.SetActive(false);
		// gameOn stays false until RoundReset, so no spawning or scoring runs before a round
		// starts.
		gameOn = false;


	}

    private void requestNewAd()
    {
        // The old interstitial is destroyed before a new one loads, so this needs the one created
        // in Start.
        interstitial.Destroy();
        this.interstitial = new GoogleMobileAds.Api.InterstitialAd("YOUR_ADMOB_INTERSTITIAL_ID");

        GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().AddTestDevice("TEST_DEVICE_ID_1").AddTestDevice("TEST_DEVICE_ID_2").Build();

        interstitial.LoadAd(request);
    }




    #region AD Related
    //AD Shenanigans
    private float timedButtons;
    private bool timedButtonsOn;
    private GoogleMobileAds.Api.InterstitialAd interstitial;
    private bool interstitialGo;
    private float delayForAd;
    private bool timedButtonsAdDelay;
    #endregion

	//the color wheel and the objects that fall onto it.
	public GameObject colorWheel;
	public float spinSpeed;
	public static bool turningLeft;
	public static bool turningRight;
	private int spinCount;
	private float dropOneTimer;
	public GameObject fallingCircle;
	public GameObject colorWheelY;
	public GameObject colorWheelR;
	public GameObject colorWheelG;
	public GameObject colorWheelB;
	private float trailTimer;
	private bool trailEnable;



    void Update() {
        #region AD Shenanigans
        if (timedButtonsOn)
        {

            timedButtons += Time.deltaTime;

            // The buttons stay hidden for half a second after RoundEnd.
            if (timedButtons >= 0.5F) 
            {
                if (Unibiller.GetPurchaseCount("removeads") < 1)
                {
                    // showAd counts ended rounds since the last ad. Starting from 0, the first
                    // seven rounds each show the buttons and add one; the eighth finds 7 and takes
                    // the ad path.
                    if (SaveManager.showAd <= 6 && !timedButtonsAdDelay)
                    {


                        backButton.gameObject.SetActive(true);
                        replayButton.gameObject.SetActive(true);
                        highScoreVisible.gameObject.SetActive(true);
                        timedButtonsOn = false;
                        timedButtons = 0.0F;
                        
                        SaveManager.showAd += 1;
                        SaveManager.SaveData();
                    }
                    else if (SaveManager.showAd >= 7)
                    {

                        timedButtonsAdDelay = true;
                    }

                    // This check comes after the increment, so a new interstitial loads once, in
                    // the frame that raises showAd from 3 to 4, before it is needed.
                    if (SaveManager.showAd == 4)
                    {
                        requestNewAd();
                    }


                    if (timedButtonsAdDelay)
                    {

                        delayForAd += Time.deltaTime;
                        // At 1.5 s of extra wait, the counter is set back to 0 and saved, and the
                        // ad is flagged once.
                        if (delayForAd >= 1.5F && !interstitialGo)
                        {

                            SaveManager.showAd = 0;
                            SaveManager.SaveData();
                            interstitialGo = true;

                        }

                        // At 2.15 s the buttons appear, and resetting delayForAd to 0 also lets
                        // the block below clear interstitialGo in this same frame.
                        if (delayForAd >= 2.15F)
                        {
                            backButton.gameObject.SetActive(true);
                            replayButton.gameObject.SetActive(true);
                            highScoreVisible.gameObject.SetActive(true);
                            timedButtonsOn = false;
                            timedButtons = 0.0F;
                            timedButtonsAdDelay = false;
                            delayForAd = 0.0F;
                        }

                    }


                }
                else 
                {
                    backButton.gameObject.SetActive(true);
                    replayButton.gameObject.SetActive(true);
                    highScoreVisible.gameObject.SetActive(true);
                    timedButtonsOn = false;
                    timedButtons = 0.0F;
                }
                
            }
        }

        if (interstitialGo)
        {
            // Show is called on every frame that the ad reports loaded between 1.5 s and 2.15 s of
            // the extra wait.
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
            }
            if (delayForAd == 0.0F)
            {
                interstitialGo = false;
            }
        }
        #endregion

        // RoundReset clears goButtonActivated itself, so that flag starts exactly one reset;
        // fromMain2 is not cleared here.
        if (fromMain2) {RoundReset();}
		if (goButtonActivated) {RoundReset();}
		if (collided && doItOnce) {RoundEnd(); doItOnce = false;}
		
		if (gameOn == true) {

            #region score and stuff
			// A score of 0 shows as a blank instead of a digit.
			if (playerScore >= 1) {
				scoreVisible.gameObject.SetActive(true);
				playerScoreText.text = "" + playerScore;

			} else {
				playerScoreText.text = " ";
			}
            #endregion


            #region what does a tap even mean
			if(Input.GetMouseButtonDown(0))
			{
				
			}
			if (Input.GetMouseButtonUp(0))
			{

					
			}
            #endregion


                #region spinning / color change

		//here we spin the wheel.
			if (turningLeft == true && turningRight == false)
		{
			// Each frame turns 15 degrees until spinCount reaches 90. Six frames make a quarter
			// turn, and the seventh resets the count, adds one spin to the achievement and clears
			// the flag. If both flags are set, neither branch runs.
			if(spinCount < 90){
				colorWheel.transform.Rotate(0, 0, 15);
				spinCount += 15;
			}
			else
			{
				spinCount = 0;



				if (SaveManager.gPlusEnabled != 0)
				{
					GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement ("ACHIEVEMENT_ID_SPINS", 1, (bool success) => {

					});
				}
				turningLeft = false;
			}
		}
		
		if (turningRight == true && turningLeft == false)
		{
			if(spinCount < 90){
				// The same quarter turn in the other direction.
				colorWheel.transform.Rotate(0, 0, -15);
				spinCount += 15;
			}
			else
			{
				spinCount = 0;
				if (SaveManager.gPlusEnabled != 0)
				{
					GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement ("ACHIEVEMENT_ID_SPINS", 1, (bool success) => {

					});
				}
				turningRight = false;
			}
		}
		
		
		
		

			//here is how we control the generation of our falling circles.
		dropOneTimer += Time.deltaTime;
		// Below score 5, every circle drops at x = 0. Each spawn cuts the interval by 0.06 while
		// it is at least 1.25, so from 2.0 it stops near 1.22 after 13 spawns.
		if (dropOneTimer > dropFrequency){
				if(playerScore < 5){
			GameObject.Instantiate(fallingCircle, new Vector3(0, 4.25F, 0), Quaternion.identity);
			dropOneTimer = 0;
			if(dropFrequency >= 1.25F){dropFrequency -= .06F;}
				if(fallSpeed <= 0.0625){fallSpeed += .0009F;}
				}
				if(playerScore >= 5){
					// From score 5, the integer Random.Range picks 0, 1 or 2 with equal chance,
					// choosing the column at x = 0, -1.5 or 1.5.
					int chanceToSpawn = Random.Range(0,3);
					if(chanceToSpawn == 0){
					GameObject.Instantiate(fallingCircle, new Vector3(0, 4.25F, 0), Quaternion.identity);
					dropOneTimer = 0;
						// Above 1.25 the interval drops 0.06 per spawn, then 0.005 per spawn while
						// at least 1.0, so it settles just under one second. Speed grows in three
						// tiers that slow as it nears 0.12.
						if(dropFrequency > 1.25F){dropFrequency -= .06F;}
						else if(dropFrequency >= 1.00F){dropFrequency -= .005F;}
						if(fallSpeed < 0.0625){fallSpeed += .0013F;}
						else if(fallSpeed < 0.09F){fallSpeed += .0006F;}
						else if(fallSpeed <= 0.12F){fallSpeed += .0001F;}
					}
					else if(chanceToSpawn == 1){
						GameObject.Instantiate(fallingCircle, new Vector3(-1.5F, 4.25F, 0), Quaternion.identity);
						dropOneTimer = 0;
						if(dropFrequency > 1.25F){dropFrequency -= .06F;}
						else if(dropFrequency >= 1.00F){dropFrequency -= .005F;}
						if(fallSpeed < 0.0625){fallSpeed += .0013F;}
						else if(fallSpeed < 0.09F){fallSpeed += .0006F;}
						else if(fallSpeed <= 0.12F){fallSpeed += .0001F;}
					}
					else if(chanceToSpawn == 2){
					GameObject.Instantiate(fallingCircle, new Vector3(1.5F, 4.25F, 0), Quaternion.identity);
					dropOneTimer = 0;
						if(dropFrequency > 1.25F){dropFrequency -= .06F;}
						else if(dropFrequency >= 1.00F){dropFrequency -= .005F;}
						if(fallSpeed < 0.0625){fallSpeed += .0013F;}
						else if(fallSpeed < 0.09F){fallSpeed += .0006F;}
						else if(fallSpeed <= 0.12F){fallSpeed += .0001F;}
					}
				}
			}
			
			
			
			if (doubleCheck) {
				// AchievementCheck clears doubleCheck only when Play Games is enabled; otherwise
				// it is called again every frame of the round.
				AchievementCheck();
			}
		}


        #endregion
		// This refreshes every frame from the saved best, so it shows a new record as soon as
		// RoundEnd saves it.
		playerHighScoreText.text = "" + SaveManager.bestScore;
		
		// Runs once per return to the menu: it hides the round's UI, clears collided and hands
		// over to GUIManager through its static flag.
		if (backToMainCheck) {
			collided = false;
			highScoreVisible.gameObject.SetActive(false);
			scoreVisible.gameObject.SetActive(false);
			backButton.gameObject.SetActive(false);
			replayButton.gameObject.SetActive(false);
			backToMainCheck = false;
			GUIManager.backFromTheGame = true;
		}

		//turns the trails back on a little late 
		if (trailEnable)
		{
			trailTimer += Time.deltaTime;
			if(trailTimer >= 0.2F){

				colorWheelY.gameObject.GetComponentInChildren<TrailRenderer>().enabled = true;
				colorWheelG.gameObject.GetComponentInChildren<TrailRenderer>().enabled = true;
				colorWheelR.gameObject.GetComponentInChildren<TrailRenderer>().enabled = true;
				colorWheelB.gameObject.GetComponentInChildren<TrailRenderer>().enabled = true;
				trailEnable =false;
			}
		}
	}

	//this is called at each round reset.
	public void ResetColorWheel() {
		// Trails go off before the pieces jump back, since a TrailRenderer would draw a streak
		// along that jump. Update turns them on again 0.2 s later.
		colorWheelY.gameObject.GetComponentInChildren<TrailRenderer>().enabled = false;
		colorWheelG.gameObject.GetComponentInChildren<TrailRenderer>().enabled = false;
		colorWheelR.gameObject.GetComponentInChildren<TrailRenderer>().enabled = false;
		colorWheelB.gameObject.GetComponentInChildren<TrailRenderer>().enabled = false;
		
		trailEnable =true;
		
		// With gravity off and a drag of 5000, the pieces stay almost still after being scattered
		// by DestroyColorWheel.
		colorWheelY.rigidbody.useGravity = false;
		colorWheelR.rigidbody.useGravity = false;
		colorWheelG.rigidbody.useGravity = false;
		colorWheelB.rigidbody.useGravity = false;
		
		colorWheelY.rigidbody.drag = 5000F;
		colorWheelR.rigidbody.drag = 5000F;
		colorWheelG.rigidbody.drag = 5000F;
		colorWheelB.rigidbody.drag = 5000F;

		// Each piece returns to its own quadrant, 1.279 across and 1.285 up or down from the wheel
		// centre.
		colorWheelY.transform.localPosition = new Vector3(-1.279F, 1.285F, 0.0F);
		colorWheelR.transform.localPosition = new Vector3(1.279F, 1.285F, 0.0F);
		colorWheelG.transform.localPosition = new Vector3(-1.279F, -1.285F, 0.0F);
		colorWheelB.transform.localPosition = new Vector3(1.279F, -1.285F, 0.0F);

	}

	//this is so we can "dissolve" the color wheel. I guess we could call this our "death" sequence
	public void DestroyColorWheel() {
        AudioManager.Instance.PlayFail();
		// This undoes ResetColorWheel: gravity on and zero drag let the pieces fall freely.
		colorWheelY.rigidbody.useGravity = true;
		colorWheelR.rigidbody.useGravity = true;
		colorWheelG.rigidbody.useGravity = true;
		colorWheelB.rigidbody.useGravity = true;
		
		colorWheelY.rigidbody.drag = 0.0F;
		colorWheelR.rigidbody.drag = 0.0F;
		colorWheelG.rigidbody.drag = 0.0F;
		colorWheelB.rigidbody.drag = 0.0F;
		
		// The forces use this object's own up and right axes. Each piece gets a random upward push
		// of 0.1 to 2 and a sideways push of -2 to 2, so the scatter differs every time.
		colorWheelY.rigidbody.AddForce(transform.up * Random.Range(0.1F, 2.0F));
		colorWheelR.rigidbody.AddForce(transform.up * Random.Range(0.1F, 2.0F));
		colorWheelG.rigidbody.AddForce(transform.up * Random.Range(0.1F, 2.0F));
		colorWheelB.rigidbody.AddForce(transform.up * Random.Range(0.1F, 2.0F));
		
		colorWheelY.rigidbody.AddForce(transform.right * Random.Range(-2.0F, 2.0F));
		colorWheelR.rigidbody.AddForce(transform.right * Random.Range(-2.0F, 2.0F));
		colorWheelG.rigidbody.AddForce(transform.right * Random.Range(-2.0F, 2.0F));
		colorWheelB.rigidbody.AddForce(transform.right * Random.Range(-2.0F, 2.0F));
	}

	//this is where we end our round, and we call our destroy color whiel/shrink objects.
	public void RoundEnd() {	
		// Shrink starts the delayed button reveal in Update, and gameOn false stops spawning and
		// spinning from the next frame.
		DestroyColorWheel();
		Shrink();
		gameOn = false;
		
		GameMusicPlayer.gameObject.audio.Stop();
		scoreVisible.gameObject.SetActive(true);
		// The best score is reloaded from the save first, so the comparison is against the stored
		// record.
		playerBestScore = SaveManager.bestScore;
		if (playerScore > playerBestScore) {
			SaveManager.bestScore = playerScore;
			playerBestScore = SaveManager.bestScore;
			SaveManager.SaveData();
			
		}
		
		if (SaveManager.gPlusEnabled != 0) {
			

			// This reports the stored best score, not this round's score.
			Social.ReportScore (SaveManager.bestScore, "LEADERBOARD_ID_BEST_SCORE", (bool success) => {
				
			});
		}

		// gamesPlayed goes up on every round end and is saved below, whether or not a new record
		// was set.
		SaveManager.gamesPlayed++;
		if (SaveManager.gPlusEnabled != 0)
		{
			GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement ("ACHIEVEMENT_ID_GAMES_PLAYED", 1, (bool success) => {
				
			});
		}
		SaveManager.SaveData();
		
		
		
	}
	
	//this is called at the beginning of the round, once the player has selected go.
	public void RoundReset() {
		// Difficulty returns to the same starting values as the field initializers.
		dropFrequency = 2.0F;
		fallSpeed = 0.04F;
		ResetColorWheel();
		trailTimer = 0.0F;
		highScoreVisible.gameObject.SetActive(false);
		scoreVisible.gameObject.SetActive(false);
		backButton.gameObject.SetActive(false);
		replayButton.gameObject.SetActive(false);
		doItOnce = true;
		doubleCheck = false;
		
		playerScore = 0;
		goButtonActivated = false;
		// Clearing collided here, together with doItOnce above, arms RoundEnd for the next
		// collision.
		collided = false;
		if (SaveManager.musicEnabled == 1){
			GameMusicPlayer.gameObject.audio.Play();
		}
		// Recentres the camera on x and y and keeps its depth.
		mainCamera.transform.position = new Vector3(0, 0, mainCamera.transform.position.z);
		// This is set last, so the round logic in Update runs only after everything above is
		// reset.
		gameOn = true;
	}
	
	
	//this is called at to achievements correctly during the game 
	//(If you did these achievements during the screen fade when the Player meshes were
	// being deleted, we would crash. This fixes that :D )
	public void AchievementCheck() {
		if (SaveManager.gPlusEnabled != 0) {

			// Each threshold is checked on its own, so a score of 25 reports the 5, 15 and 25
			// achievements in a single call.
			if (playerScore >= 5) {
				Social.ReportProgress ("ACHIEVEMENT_ID_SCORE_5", 100.0f, (bool success) => {
				});
			}
			if (playerScore >= 15) {
				Social.ReportProgress ("ACHIEVEMENT_ID_SCORE_15", 100.0f, (bool success) => {
				});
				
			}
			if (playerScore >= 25) {
				Social.ReportProgress ("ACHIEVEMENT_ID_SCORE_25", 100.0f, (bool success) => {
				});
				
			}
			if (playerScore >= 35) {
				Social.ReportProgress ("ACHIEVEMENT_ID_SCORE_35", 100.0f, (bool success) => {
				});
				
			}
			if (playerScore >= 45) {
				Social.ReportProgress ("ACHIEVEMENT_ID_SCORE_45", 100.0f, (bool success) => {
				});
				
			}
			if (playerScore >= 55) {
				Social.ReportProgress ("ACHIEVEMENT_ID_SCORE_55", 100.0f, (bool success) => {
				});
				
			}
			if (playerScore >= 75) {
				Social.ReportProgress ("ACHIEVEMENT_ID_SCORE_75", 100.0f, (bool success) => {
				});
				
			}

			if (SaveManager.gPlusEnabled != 0)
			{
				// The points achievement rises by one on each call, once for every time
				// doubleCheck is raised with Play Games enabled.
				GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement ("ACHIEVEMENT_ID_POINTS", 1, (bool success) => {
					
				});
			}
			
			
			doubleCheck = false;
		}
	}
	
}
