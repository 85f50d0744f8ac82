using UnityEngine;
using System.Collections;

/// <summary>
/// This Manager Controls All the Sounds
/// </summary>
public class SoundManager : SingeltonBase <SoundManager> 
{
	
	/// <summary>
	/// Button Appearance SFX
	/// </summary>
	public AudioClip ButtonAppearance;
	
	/// <summary>
	/// Coin Sfx 
	/// </summary>
	public AudioClip CoinSound;
	
	/// <summary>
	/// Counter 3 SFX
	/// </summary>
	public AudioClip three;
	
	/// <summary>
	/// Counter 2 SFX
	/// </summary>
	public AudioClip two;
	
	/// <summary>
	/// Counter 1 SFX
	/// </summary>
	public AudioClip one;
	
	/// <summary>
	/// The sound that is played when the rocket is near to the Planet.
	/// </summary>
	public AudioClip rocketSoundEnding;
	
	/// <summary>
	/// The attaching space ship sFX.
	/// </summary>
	public AudioClip attachingSpaceShipSFX;
	
	/// <summary>
	/// The dying star SFX.
	/// </summary>
	public AudioClip DyingStarSFX;
	
	/// <summary>
	/// The shooting star SFX.
	/// </summary>
	public AudioClip  ShootingStarSFX;
	
	/// <summary>
	/// The inside black hole SFX.
	/// </summary>
	public AudioClip  InsideBlackHoleSFX;
	
	/// <summary>
	/// The rocket explosion sound.
	/// </summary>
	public AudioClip rocketExplosionSound;
	
	/// <summary>
	/// The pick coins.
	/// </summary>
	public AudioClip pickCoins ;
	
	/// <summary>
	/// The level fail sound.
	/// </summary>
	public AudioClip levelFailSound;
	
	/// <summary>
	/// The level success sound.
	/// </summary>
	public AudioClip levelSuccessSound;
	
	/// <summary>
	/// The button click sound.
	/// </summary>
	public AudioClip buttonClickSound;
	
	/// <summary>
	/// The popups sound.
	/// </summary>
	public AudioClip popupsSound;
	
	/// <summary>
	/// The vehicle crash sound.
	/// </summary>
	public AudioClip vehicleCrashSound;
	
	/// <summary>
	/// The vehicle bump sound.
	/// </summary>
	public AudioClip vehicleBumpSound ;
	
	/// <summary>
	/// The vehicle start sound.
	/// </summary>
	public AudioClip vehicleStartSound;
	
	/// <summary>
	/// The menu BG sound.
	/// </summary>
	public AudioClip menuBGSound;
	
	/// <summary>
	/// The Game Play BG sound.
	/// </summary>
	public AudioClip gamePlayBGSound;
	
	/// <summary>
	/// The game play SFX Source.
	/// </summary>
	public AudioSource gamePlayEffectsSource;
	
	/// <summary>
	/// The rocket engine sound.
	/// </summary>
	public AudioSource rocketEngineSound;
	
	/// <summary>
	/// The applause sound.
	/// </summary>
	public AudioClip applauseSound;
	
	/// <summary>
	/// The water splash sound.
	/// </summary>
	public AudioClip waterSplashSound;
	
	/// <summary>
	/// The explosion.
	/// </summary>
	public AudioClip explosion;
	
	/// <summary>
	/// The pick a thing.
	/// </summary>
	public AudioClip pickAThing;
	
	/// <summary>
	/// The is dual sound.
	/// Used for Playing Two Background Audios
	/// </summary>
	public bool isDualSound;
	
	/// <summary>
	/// Checks if is Game Play BackGround Sound is Playing Currently 
	/// </summary>
	private bool isGamePlaySound;
	
	/// <summary>
	/// The crash sound.
	/// </summary>
	public AudioClip crashSound;
	
	/// <summary>
	/// The fireworks.
	/// </summary>
	public AudioClip fireworks;
	
	/// <summary>
	/// The type sound.
	/// </summary>
	public AudioClip TypeSound;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		// The listener is paused here and unpaused in the first LateUpdate, so anything started
		// during this Start call stays silent until the end of this frame.
		AudioListener.pause = true;
		
		// This keeps the component on a scene change, not only the GameObject. The music source
		// and isGamePlaySound therefore carry over between scenes.
		DontDestroyOnLoad(this);
		
		// isGamePlaySound has to match the clip chosen here. PlaySound compares the flag with the
		// game state to decide whether to swap tracks, so a mismatch skips or repeats a swap.
		if(isDualSound)
		{
			GetComponent<AudioSource>().clip=menuBGSound;
			GetComponent<AudioSource>().volume=1f;
			isGamePlaySound=false;
		}
		else
		{
			GetComponent<AudioSource>().clip=gamePlayBGSound;
			GetComponent<AudioSource>().volume=0.7f;
			isGamePlaySound=true;
		}
		
		 
		// This only ever unmutes. Whether the music starts muted depends on the AudioSource's
		// inspector setting when isMusic is false.
		if(UserPrefs.isMusic)
		{
			GetComponent<AudioSource>().mute=false;
		}
		
		// When sound is off, both sources are muted, including music, even if isMusic is true.
		// This check runs after the isMusic one, so it wins.
		if(UserPrefs.isSound==false)
		{
			GetComponent<AudioSource>().mute=true;
			gamePlayEffectsSource.mute=true;
		}
		
		// This avoids restarting a clip that is already playing, for example one with
		// play-on-awake set.
		if(GetComponent<AudioSource>().isPlaying==false)
		{
			GetComponent<AudioSource>().Play();
		}
    }
	
	/// <summary>
	/// Plays the menu background sound.
	/// </summary>
	public void PlayMenuBgSound()
	{
		// This only fires when music is both stopped and muted, for example after
		// StopGamePlayBgSound muted it and StopAudio stopped it. In any other state the call does
		// nothing.
		if(GetComponent<AudioSource>().isPlaying==false && GetComponent<AudioSource>().mute==true)
		{
			GetComponent<AudioSource>().clip= menuBGSound;
			
			GetComponent<AudioSource>().volume=1f;
			isGamePlaySound=false;
			
			if(UserPrefs.isMusic)
			{
				GetComponent<AudioSource>().mute=false;
			}
		
			GetComponent<AudioSource>().Play ();
		}
	}
	
	/// <summary>
	/// Lates the update.
	/// </summary>
	void LateUpdate()
	{
		// This runs every frame. It lifts the pause set in Start and also undoes any pause set
		// anywhere else within a frame.
		AudioListener.pause = false;
	}

	/// <summary>
	/// Plays the sound.
	/// </summary>
		public void PlaySound()
		{
		
		//"Sound States"
		if(UserPrefs.isGameplaySound)
		{
			// Engine and impact effects are gated by isGameplaySound, not isSound.
			// VEHICLESTARTSOUND is checked again against isSound inside
			// VehicleStartAndEngineSound, so it needs both flags.
			switch(SingeltonBase<GameManager>.Instance.GetSoundState())
			{
			
				case GameManager.SoundState.EXPLODE : ExplosionSound();
				break;
				
				case GameManager.SoundState.VEHICLECRASHSOUND : VehicleCrashSound();
				break;
				
				case GameManager.SoundState.WATERSPLASHSOUND : WaterSplashSound();
				break;
				
				case GameManager.SoundState.SHOUTSOUND : 
			        break;
				
				case GameManager.SoundState.VEHICLESTARTSOUND : VehicleStartAndEngineSound();
			        break;
			
			}
		}
		
		//"Audio Clip States"
		
			if(UserPrefs.isSound)
			{
					// The sound state is read fresh by each switch. A state that appears in two
					// switches plays in both.
					switch(SingeltonBase<GameManager>.Instance.GetSoundState())
					{
							case GameManager.SoundState.PICKaTHING : pickThings();
								break;
								
							case GameManager.SoundState.COIN : pickCoinsSound();
								break;
								
							case GameManager.SoundState.LEVELFAILSOUND : LevelFailSound();
								break;
								
							// The background music is stopped first so the success clip plays
							// alone. It stays stopped until a later state change swaps the track
							// or something starts it again.
							case GameManager.SoundState.LEVELSUCCESSSOUND : GetComponent<AudioSource>().Stop();
							                                                LevelSuccessSound();
      							                                break;
								
							case GameManager.SoundState.FIREWORKS : Fireworks();
							                                        break;
							
							case GameManager.SoundState.POPUPSOUND : PopupsSound();
								break;
								
							// CRASH plays the same clip as VEHICLECRASHSOUND, not crashSound. That
							// clip belongs to CarCrash.
							case GameManager.SoundState.CRASH : VehicleCrashSound();
								break;
								
							case GameManager.SoundState.BUTTONCLICKSOUND : ButtonClickSound();
								break;
								
							case GameManager.SoundState.APPLAUSESOUND : ApplauseSound();
								break;
								
							case GameManager.SoundState.BUMP : VehicleBumpSound();
								break;
						}
			}
		
		// This switch runs whatever the user's sound settings are, so MUTESOUND and UNMUTESOUND
		// always take effect; UNMUTESOUND leaves the music muted while it is switched off.
		switch(SingeltonBase<GameManager>.Instance.GetSoundState())
		{
			
			case GameManager.SoundState.MUTESOUND : MuteSound();
				
			                                        // Disabling the main camera's listener silences
			                                        // everything it hears, not just this music source.
			                                        // Camera.main can be null between scenes, hence the
			                                        // check.
			                                        if(Camera.main && Camera.main.GetComponent<AudioListener>())
				                                       Camera.main.GetComponent<AudioListener>().enabled=false;
			 break;
			
			case GameManager.SoundState.UNMUTESOUND : if(UserPrefs.isMusic) UnMuteSound();
				                                      if(Camera.main && Camera.main.GetComponent<AudioListener>())
				                                       Camera.main.GetComponent<AudioListener>().enabled=true;
				 break;
			
			case GameManager.SoundState.MUTEMUSIC : break;
			
			case GameManager.SoundState.UNMUTEMUSIC : break;
			
		}
		
		//"Game States"
		if(isDualSound)
		{
			
		 // && binds tighter than ||. The previous-state check therefore applies only to NOREWARD,
		 // and every other state listed counts as a menu state on its own.
		 if(SingeltonBase<GameManager>.Instance.GetPreviousGameState()==GameManager.GameState.VEHICLESELECTIONMENU &&
		   SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.NOREWARD ||
			SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.EPISODELOCKED ||
			SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.VEHICLENOTUNLOCKED||
			SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.LEVELSELECTIONMENU ||
		   	SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.STORE || 
			SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.MODEUNLOCKED || 
			SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.MAINMENU || 
			SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.EPISODEMENU || 
			SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.VEHICLESELECTIONMENU || 
			SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.MODESELECTIONMENU ||
		    SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.Null ||
		   	SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.UNLOCKALL ||
		     SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.LEVELSETTINGS || 
		   SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.UNLOCKALLLEVELS
			||SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.UNLOCKMODES ||
		    SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.VEHICLEUNLOCK || 
		   SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.CONFIRMENGINEUPGRADE
		   || SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.CONFIRMHANDLINGUPGRADE || 
		   SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.CONFIRMSTEERINGUPGRADE || 
		   SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.CONFIRMBRAKESUPGRADE || 
		   SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.EPISODEUNLOCK ||
	       SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.VEHICLEUNLOCK ||
		   SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.OUTOFCOINSWHEELUPGRADE ||
		   SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.TWEETDAILOG ||
		   SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.OUTOFCOINS)
			{
				// The track only swaps on a menu/gameplay transition, tracked by isGamePlaySound.
				// Staying within menus, or within gameplay, does not restart the music.
				if(isGamePlaySound)
				{
					GetComponent<AudioSource>().clip=menuBGSound;
					
					GetComponent<AudioSource>().volume=1f;
					isGamePlaySound=false;
					
					GetComponent<AudioSource>().Play();
				}
			}
			else
			{
				if(isGamePlaySound==false)
				{
					GetComponent<AudioSource>().clip=gamePlayBGSound;
					
					// Gameplay music plays at 0.7 and menu music at 1. Every place that swaps
					// clips sets the volume to match.
					GetComponent<AudioSource>().volume=0.7f;
					isGamePlaySound=true;
					
					GetComponent<AudioSource>().Play();
				}
			}
		}
		else
		{
			// In single-track mode, music and effects are stopped in these menu states rather than
			// swapped. No path here starts them again.
			if(SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.MAINMENU ||
		SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.EPISODEMENU ||
		SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.VEHICLESELECTIONMENU ||
		SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.MODESELECTIONMENU ||
		 SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.Null || 
		 SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.VEHICLESELECTIONMENU)
			{
				GetComponent<AudioSource>().Stop();
				gamePlayEffectsSource.Stop ();
			}
			else if(SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.GAMEPLAY)
			{
				
			}

		}
	}
	
	/// <summary>
	/// Applauses the sound.
	/// </summary>
	void ApplauseSound()
	{
		gamePlayEffectsSource.PlayOneShot(applauseSound);
	}
	
	/// <summary>
	/// Vehicles the crash sound.
	/// </summary>
	void VehicleCrashSound()
	{
		gamePlayEffectsSource.PlayOneShot(vehicleCrashSound);
	}
	
	/// <summary>
	/// Vehicles the bump sound.
	/// </summary>
	void VehicleBumpSound()
	{
		gamePlayEffectsSource.PlayOneShot(vehicleBumpSound);
	}
	
	/// <summary>
	/// Waters the splash sound.
	/// </summary>
	void WaterSplashSound()
	{
		gamePlayEffectsSource.PlayOneShot(waterSplashSound);
	}
	
	/// <summary>
	/// Levels the fail sound.
	/// </summary>
	void LevelFailSound()
	{
		gamePlayEffectsSource.PlayOneShot(levelFailSound);
	}
	
	/// <summary>
	/// Levels the success sound.
	/// </summary>
	void LevelSuccessSound()
	{
		gamePlayEffectsSource.PlayOneShot(levelSuccessSound);
	}
	
	/// <summary>
	/// Stops the level complete sound.
	/// </summary>
	public void StopLevelCompleteSound()
	{
		gamePlayEffectsSource.Stop ();
	}
	
	/// <summary>
	/// Buttons the click sound.
	/// </summary>
	void ButtonClickSound()
	{
		gamePlayEffectsSource.PlayOneShot(buttonClickSound);
	}
	
	/// <summary>
	/// Explosions the sound.
	/// </summary>
	public void ExplosionSound()
	{
		gamePlayEffectsSource.PlayOneShot(explosion);
	}
	
	/// <summary>
	/// Picks the things.
	/// </summary>
	void pickThings()
	{
		gamePlayEffectsSource.PlayOneShot(pickAThing);
	}
	
	/// <summary>
	/// Games the play background sound.
	/// </summary>
	public void GamePlayBgSound()
	{
		// This never mutes. It sets the gameplay volume and isGamePlaySound, so a later PlaySound
		// does not restart the track.
		if(UserPrefs.isMusic){
				GetComponent<AudioSource>().mute=false;
		}
	
		GetComponent<AudioSource>().clip= gamePlayBGSound;
		GetComponent<AudioSource>().volume=0.7f;
		isGamePlaySound=true;
			
		GetComponent<AudioSource>().Play ();
	}
		
	/// <summary>
	/// Stops the game play background sound.
	/// </summary>
	public void StopGamePlayBgSound()
	{
		// This mutes instead of stopping, so the clip keeps its playback position. PlayMenuBgSound
		// will not act while the clip is still playing.
		GetComponent<AudioSource>().mute=true;
	}
	
	/// <summary>
	/// Cars the crash.
	/// </summary>
	public void CarCrash()
	{
		gamePlayEffectsSource.PlayOneShot(crashSound);
	}
	
	/// <summary>
	/// Fireworks this instance.
	/// </summary>
	public void Fireworks()
	{
		gamePlayEffectsSource.PlayOneShot(fireworks);
	}
	
	/// <summary>
	/// Popupses the sound.
	/// </summary>
	void PopupsSound()
	{
		gamePlayEffectsSource.PlayOneShot(popupsSound);
	}

	/// <summary>
	/// Vehicles the start and engine sound.
	/// </summary>
	public void VehicleStartAndEngineSound()
	{
		if(UserPrefs.isSound)
		{
			gamePlayEffectsSource.PlayOneShot(vehicleStartSound);
		}
	}
	
	/// <summary>
	/// Mutes the sound.
	/// </summary>
	public void MuteSound()
	{
		GetComponent<AudioSource>().mute=true;
	}
	
	/// <summary>
	/// Uns the mute sound.
	/// </summary>
	public void UnMuteSound()
	{
		GetComponent<AudioSource>().mute=false;
	}
	
	/// <summary>
	/// Waits for engine sound to finish.
	/// </summary>
	/// <returns>The for engine sound.</returns>
	/// <param name="clipLength">Clip length.</param>
	private IEnumerator WaitForEngineSound(float clipLength)
	{
		yield return new WaitForSeconds(clipLength);
	}
	
	/// <summary>
	/// Stops the audio.
	/// </summary>
	public void StopAudio()
	{
		GetComponent<AudioSource>().Stop();
	}
	
	/// <summary>
	/// Picks the coins sound.
	/// </summary>
	void pickCoinsSound()
	{
		gamePlayEffectsSource.PlayOneShot(pickCoins);
	}
	
	/// <summary>
	/// Rockets the explosion sound.
	/// </summary>
	public void RocketExplosionSound()
	{
		gamePlayEffectsSource.PlayOneShot(rocketExplosionSound);
	}
	
	/// <summary>
	/// rocketEngineSound is its own AudioSource, separate from the effects source. Stopping or
	/// muting gamePlayEffectsSource does not affect it.
	/// </summary>
	public void PlayRocketEngineSound()
	{
		if(UserPrefs.isSound)
		{
			rocketEngineSound.Play();
		}
	}
	
	public void StopRocketEngineSound()
	{
		rocketEngineSound.Stop();
	}
	
	public void InSideBlackHole()
	{
		if(UserPrefs.isSound)
		{
			gamePlayEffectsSource.PlayOneShot(InsideBlackHoleSFX);
		}
	}
	
	public void ShootingStarSound()
	{
		// This needs the RocketGameplayManager instance and its playerHandler to exist. Calling it
		// outside the rocket mode throws.
		if(UserPrefs.isSound && !SingeltonBase<RocketGameplayManager>.Instance.playerHandler.isRocketDestroyed)
		{
			gamePlayEffectsSource.PlayOneShot(ShootingStarSFX);
		}
	}
	
	public void DyingStarSound()
	{
		if(UserPrefs.isSound)
		{
			gamePlayEffectsSource.PlayOneShot(DyingStarSFX);
		}
	}
	
	public void AttachSpaceShip()
	{
		if(UserPrefs.isSound)
		{
			gamePlayEffectsSource.PlayOneShot(attachingSpaceShipSFX);
		}
	}
	
	/// <summary>
	/// This plays the ending clip but does not stop rocketEngineSound. StopRocketEngineSound does
	/// that.
	/// </summary>
	public void StopingRocketEngineSound()
	{
		if(UserPrefs.isSound)
		{
			gamePlayEffectsSource.PlayOneShot(rocketSoundEnding);
		}
	}
	
	public void CountdownOne()
	{
		if(UserPrefs.isSound)
		{
			gamePlayEffectsSource.PlayOneShot(one);
		}
	}
	
	public void CountdownTwo()
	{
		if(UserPrefs.isSound)
		{
			gamePlayEffectsSource.PlayOneShot(two);
		}
	}
	
	public void CountdownThree()
	{
		if(UserPrefs.isSound)
		{
			gamePlayEffectsSource.PlayOneShot(three);
		}
	}
	
	public void PlayCoinSound()
	{
		if(UserPrefs.isSound)
		{
			gamePlayEffectsSource.PlayOneShot(CoinSound);
		}
	}
	
	public void PlayButtonAppearance()
	{
		if(UserPrefs.isSound)
		{
			gamePlayEffectsSource.PlayOneShot(ButtonAppearance);
		}
	}
}
