/*
 * Plays sound effects and music through inspector-assigned AudioSources, and keeps the sound and
 * music switches in step with SaveManager. Start registers the component as the shared Instance
 * and reads the saved switches. Each Change method flips its switch, stops the affected sources
 * and saves. Each Play method checks the sound switch first, and whoosh and point sounds rotate
 * over several sources so a new sound does not restart one that is still playing.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

	public AudioSource musicPlayer;
	public AudioSource buttonPlayer;
	public AudioSource ScorePlayer,ScorePlayer2,ScorePlayer3;
	public AudioSource FailPlayer;
	public AudioSource ExpandPopPlayer;
	public AudioSource WhooshPlayer,WhooshPlayer2,WhooshPlayer3,WhooshPlayer4,WhooshPlayer5;
	public AudioSource GameMusicPlayer;


	public AudioClip menuClickClip;



	public AudioClip[] successJump;

	public AudioClip expandPop;
	public AudioClip fail;
	public AudioClip[] whoosh;




	private float timer;
	private float timer2;
	public bool audioEnabled,musicEnabled;
	/// <summary>
	/// Set only in Start, so Instance is null for any caller that runs before that.
	/// </summary>
	private static AudioManager instance;

	/// <summary>
	/// The next whoosh source to use, cycling from 0 to 4.
	/// </summary>
	private int whooshPlayerIndex;
	private int whooshClipIndex;
	/// <summary>
	/// The next score source to use, cycling from 0 to 2.
	/// </summary>
	private int pointPlayerIndex;
	private int pointClipIndex;

	
	public static AudioManager Instance {
		get {
			return instance;
		}
	}


	void Start ()
	{

		instance = this;
		// SaveManager stores each switch as an int: 1 means on and any other value means off.
		if(SaveManager.audioEnabled == 1 ){
			audioEnabled = true;
		}else{
			audioEnabled = false;
		}
		
		if(SaveManager.musicEnabled == 1 ){
			musicEnabled = true;
			if (musicPlayer) musicPlayer.Play();
		}
		else
		{
			musicEnabled = false;

		}
	}

	public void ChangeAudioState(){
		if (audioEnabled) {
			audioEnabled = false;
			SaveManager.audioEnabled = 0;

			// Only effect sources are stopped here; the music sources follow the music switch
			// instead.
			if (buttonPlayer) buttonPlayer.Stop();
			if (ScorePlayer) ScorePlayer.Stop();
			if (ScorePlayer2) ScorePlayer2.Stop();
			if (ScorePlayer3) ScorePlayer3.Stop();
			if (ExpandPopPlayer) ExpandPopPlayer.Stop();
			if (FailPlayer) FailPlayer.Stop();
			if (WhooshPlayer) WhooshPlayer.Stop();
			if (WhooshPlayer2) WhooshPlayer2.Stop();
			if (WhooshPlayer3) WhooshPlayer3.Stop();
			if (WhooshPlayer4) WhooshPlayer4.Stop();
			if (WhooshPlayer5) WhooshPlayer5.Stop();
			
			
		} else {
			audioEnabled = true;
			SaveManager.audioEnabled = 1;

		}

		SaveManager.SaveData ();

	}

	public void ChangeMusicState(){
		if (musicEnabled)
		{
			musicEnabled = false;
			SaveManager.musicEnabled = 0;
			
			if (musicPlayer) musicPlayer.Stop();
			if (GameMusicPlayer) GameMusicPlayer.Stop();
		}
		else 
		{
			musicEnabled = true;
			SaveManager.musicEnabled = 1;
			// Only musicPlayer is restarted; GameMusicPlayer stays stopped here.
			if (musicPlayer) musicPlayer.Play();
		}
		
		SaveManager.SaveData();

	}
	public void PlayMenuClick(){
		if (menuClickClip && audioEnabled)
		{
			buttonPlayer.clip = menuClickClip;
			buttonPlayer.Play();
		}
		
	}
	
	public void PlayWhoosh(){
		// The null check uses the index left by the previous call. The integer Random.Range then
		// draws 0 or 1, so only the first two whoosh clips ever play.
		if (whoosh[whooshClipIndex] && audioEnabled)
		{

			whooshClipIndex = Random.Range(0, 2);

			if(whooshPlayerIndex == 0)
			{
				WhooshPlayer.clip = whoosh[whooshClipIndex];
				WhooshPlayer.Play();
				whooshPlayerIndex++;
			}
			else if(whooshPlayerIndex == 1)
			{
				WhooshPlayer2.clip = whoosh[whooshClipIndex];
				WhooshPlayer2.Play();
				whooshPlayerIndex++;
			}
			else if(whooshPlayerIndex == 2)
			{
				WhooshPlayer3.clip = whoosh[whooshClipIndex];
				WhooshPlayer3.Play();
				whooshPlayerIndex++;
			}
			else if(whooshPlayerIndex == 3)
			{
				WhooshPlayer4.clip = whoosh[whooshClipIndex];
				WhooshPlayer4.Play();
				whooshPlayerIndex++;
			}
			else if(whooshPlayerIndex == 4)
			{
				WhooshPlayer5.clip = whoosh[whooshClipIndex];
				WhooshPlayer5.Play();
				whooshPlayerIndex = 0;
			}


			
		}
		
	}
	public void PlayPoint(){
		if (successJump[pointClipIndex] && audioEnabled)
		{
			
			
			// As in PlayWhoosh, only successJump entries 0 and 1 are used.
			pointClipIndex = Random.Range(0, 2);
			if(pointPlayerIndex == 0)
			{
				ScorePlayer.clip = successJump[pointClipIndex];
				ScorePlayer.Play();
				pointPlayerIndex++;
			}
			else if(pointPlayerIndex == 1)
			{
				ScorePlayer2.clip = successJump[pointClipIndex];
				ScorePlayer2.Play();
				pointPlayerIndex++;
			}
			else if(pointPlayerIndex == 2)
			{
				ScorePlayer3.clip = successJump[pointClipIndex];
				ScorePlayer3.Play();
				pointPlayerIndex =0;
			}


		}
		
	}


	public void PlayFail(){
		if (fail && audioEnabled)
		{
			FailPlayer.clip = fail;
			FailPlayer.Play();
		}
		
	}
	public void PlayExpandPop(){
		if (expandPop && audioEnabled)
		{
			ExpandPopPlayer.clip = expandPop;
			ExpandPopPlayer.Play();
		}
		
	}



	public void Update (){

		// Each timer grows by frame time and stops once it passes 1.0, roughly a second after
		// start.
		if(timer <= 1.0f){timer += Time.deltaTime;}

		if(timer2 <= 1.0f){timer2 += Time.deltaTime;}


	}


}
