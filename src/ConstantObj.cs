using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Manager kept alive across scenes. It holds audio, saved settings, connectivity, the scene to
/// load next and the frame-rate watch.
/// </summary>
public class ConstantObj : MonoBehaviour
{		
	////////////////////
	// Member Variables Start
	////////////////////
	
		private string m_uniqueID = String.Empty;
		private bool m_isConnectedToInternet;
		private string m_sceneAfterLoading = String.Empty; // The scene to load after the loading screen
		public bool m_clearPlayerPrefs;
		public bool m_debug;
		private int m_replyBtnHits;
		/// <summary>
		/// IsPlayerStuck compares the replay taps in one scene against this.
		/// </summary>
		private int m_replyBtnHitsMax = 8;
		private String m_replyHitSceneName = String.Empty;
		private bool m_musicEnabled = true;
		private bool m_effectsEnabled = true;
		private bool m_graphicsHigh = true;
		
	// Sounds
	public GameObject[] m_sfxObjs;
	/// <summary>
	/// The spawned sound-effect instances, found by their GameObject name.
	/// </summary>
	private ArrayList m_sfxObjsStore = new ArrayList();
	
	// Sound Effects
	private GameObject m_sfxProjectileHitBrick1;
	private GameObject m_sfxProjectileHitBrick2;
	private GameObject m_sfxProjectileHitBrick3;
	private GameObject m_sfxProjectileHitBrick4;
	
	private GameObject m_sfxBrickHitBrick_1;
	private GameObject m_sfxBrickHitBrick_2;
	private GameObject m_sfxBrickHitSand;
	private GameObject m_sfxExplode;
	private GameObject m_sfxBlocked;
	private GameObject m_sfxBounce;
	private GameObject m_sfxBtn;
	private GameObject m_sfxUnlock;
	private GameObject m_sfxStar;
	private GameObject m_sfxSwipe;
	private GameObject m_sfxFinish;
	private GameObject m_sfxBananaPeel;
	private GameObject m_sfxCannon;
	
	private GameObject m_sfxElevatorReady;
	private GameObject m_sfxHammer;
	private GameObject m_sfxPop;

	// Music
	public GameObject[] m_music;
	
	// Appoxee
	private bool m_hasAppoxeeNumberChanged;
	
	////////////////////
	// Member Variables End
	////////////////////
	
	
	void Awake()
	{
			// Don't destroy this object so that it can be used for the lifetime of the app (this should most likely be the only game object in the scene)
			DontDestroyOnLoad(this);
			
			// Apply Player Prefs
			m_musicEnabled = Convert.ToBoolean(PlayerPrefs.GetInt("Music", 1));
			// PlayerPrefs holds each switch as 0 or 1 and defaults to 1, so a fresh install starts
			// with everything on.
			m_effectsEnabled = Convert.ToBoolean(PlayerPrefs.GetInt("Effects", 1));
			m_graphicsHigh = Convert.ToBoolean(PlayerPrefs.GetInt("GraphicsHigh", 1));
			
		
			// This runs after the switches are read, so the current session keeps the old values
			// even though the saved ones are wiped.
			if(m_clearPlayerPrefs)
					PlayerPrefs.DeleteAll();
		
		
			if(m_debug)
				print("m_uniqueID: " + iPhoneSettings.uniqueIdentifier);
		
			// Set the unique ID for the device
			m_uniqueID = iPhoneSettings.uniqueIdentifier;		
		
			// Set the encyrpted playerpref keys
			EncryptedPlayerPrefs.keys = new string[5];	
			// The encrypted prefs use this key table, so it must be filled before any
			// EncryptedPlayerPrefs call.
			EncryptedPlayerPrefs.keys[0] = "KEY_PLACEHOLDER_0";
			EncryptedPlayerPrefs.keys[1] = "KEY_PLACEHOLDER_1";
			EncryptedPlayerPrefs.keys[2] = "KEY_PLACEHOLDER_2";
			EncryptedPlayerPrefs.keys[3] = "KEY_PLACEHOLDER_3";
			EncryptedPlayerPrefs.keys[4] = "KEY_PLACEHOLDER_4";	
			
			// Check connection
			RefreshCheckInternetConnection();

			// Check if device can handle high graphics
			CheckIfDeviceCanHandleHighGraphics();
			
			// Copies are renamed to the prefab name so that Unity's "(Clone)" suffix does not
			// break name lookups.
			for(int i = 0; i < m_sfxObjs.Length; i++)
			{
					GameObject go = Instantiate(m_sfxObjs[i]) as GameObject;
					go.name = m_sfxObjs[i].name;
					go.transform.parent = this.transform;
					m_sfxObjsStore.Add(go);
			}
			
			// Every lookup must match a prefab name in m_sfxObjs exactly. A name that does not
			// match leaves the field null.
			m_sfxProjectileHitBrick1 = GetSoundEffect("BB_Projectile_Hit_Blocks_1");
			m_sfxProjectileHitBrick2 = GetSoundEffect("BB_Projectile_Hit_Blocks_2");
			m_sfxProjectileHitBrick3 = GetSoundEffect("BB_Projectile_Hit_Blocks_3");
			m_sfxProjectileHitBrick4 = GetSoundEffect("BB_Projectile_Hit_Blocks_4");
			
			m_sfxBrickHitBrick_1 = GetSoundEffect("BB_Block_Hit_Block_1");
			m_sfxBrickHitBrick_2 = GetSoundEffect("BB_Block_Hit_Block_2");
			m_sfxBrickHitSand = GetSoundEffect("BB_Block_Hit_Sand");
			m_sfxExplode = GetSoundEffect("BB_Explode");
			m_sfxBlocked = GetSoundEffect("BB_Blocked");
			m_sfxBounce = GetSoundEffect("BB_Bounce");
			m_sfxBtn = GetSoundEffect("BB_UI_Btn");
			m_sfxUnlock = GetSoundEffect("BB_Unlock");
			m_sfxStar = GetSoundEffect("BB_Star");
			m_sfxSwipe = GetSoundEffect("Swipe");
			m_sfxFinish = GetSoundEffect("Finish");
			m_sfxBananaPeel = GetSoundEffect("BananaPeel");
			m_sfxCannon = GetSoundEffect("Cannon");
			
			m_sfxElevatorReady = GetSoundEffect("ElevatorReady");
			m_sfxHammer = GetSoundEffect("Hammer");
			m_sfxPop = GetSoundEffect("Pop");
	}
	
	
	////////////////////
	// FPS Counter Start
	////////////////////
	
	public float updateInterval = 0.5f;	
	private float accum; // FPS accumulated over the interval
	private int frames; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
		
	private string m_FPStext = String.Empty;
	private int m_minHighGraphicsFPSCount;
	/// <summary>
	/// 16 bad intervals of 0.5 s each means about 8 s of sustained low frame rate.
	/// </summary>
	private int m_minHighGraphicsFPSCountMax = 16; // The maximum count that the device can be below the minimum FPS before switching to low graphics
	public bool m_FPSCounterEnabled = true;
	/// <summary>
	/// Example: 30 frames at 0.02 s each sum to 1500, and 1500 / 30 = 50 fps, which is above the 20
	/// fps threshold.
	/// </summary>
	public float m_minHighGraphicsFPS = 20; // The minimum FPS before high graphics should be turned off
	private bool m_FPSBad;
	private int m_FPSBadShowCount;
	/// <summary>
	/// The low frame-rate prompt is offered at most 3 times per session.
	/// </summary>
	private int m_FPSBadShowCountMax = 3; // The maximum amount of times that the user should be notified that High Graphics is slowing the device down
	
		/// <summary>
		/// Start runs after Awake, once updateInterval holds its serialized value.
		/// </summary>
		void Start()
		{
				timeleft = updateInterval;
		}
	
		/// <summary>
		/// Measures the average FPS over each interval and flags the FPS as bad when it stays too low
		/// </summary>
		void Update()
		{
				if(!m_FPSCounterEnabled)
					return;
			
				if(!m_graphicsHigh)
					return;
			
				// Once the frame rate is flagged as bad, measuring stops for the session, because
				// nothing shown here resets m_FPSBad.
				if(m_FPSBad)
					return;
			
				timeleft -= Time.deltaTime;
				// With timeScale 1 this adds the frames per second for the current frame. The sum
				// divided by frames gives the average.
				accum += Time.timeScale / Time.deltaTime;
				frames++;
			
				// Interval ended
				if(timeleft <= 0.0)
				{
						// A single good interval resets the streak, so only consecutive bad
						// intervals count toward the switch.
						if(accum / frames < m_minHighGraphicsFPS)
								m_minHighGraphicsFPSCount++;
						else
								m_minHighGraphicsFPSCount = 0;
					
						if(m_minHighGraphicsFPSCount >= m_minHighGraphicsFPSCountMax)
								m_FPSBad = true;
					
						timeleft = updateInterval;
						accum = 0;
						frames = 0;
				}
		}
	
		/// <summary>
		/// Returns true if graphics are not already set to low, and if FPS is bad and if the player has not been shown this message more than m_FPSBadShowCountMax times
		/// </summary>
		/// <returns>
		/// The FPS bad do show.
		/// </returns>
		public bool GetFPSBadDoShow()
		{
				if(!m_graphicsHigh)
					return false;									
			
				if(m_FPSBadShowCount >= m_FPSBadShowCountMax)
					return false;
				
				if(!m_FPSBad)
					return false;
				
				// Each true result uses up one of the allowed prompts.
				m_FPSBadShowCount++;
				return true;
		}
	
	////////////////////
	// FPS Counter End
	////////////////////
	
	
	////////////////////
	// Music Start
	////////////////////
	
		/// <summary>
		/// Pause the background music
		/// </summary>
		public void PauseMusic(bool a_pause)
		{
				// Pausing sets the volume to 0 but leaves playback running, so resuming continues
				// from the same spot.
				for(int i = 0; i < m_music.Length; i++)
				{
						GameObject go = m_music[i];
					
						if(go)
						{
							if(a_pause)
								go.audio.volume = 0;
							else
								go.audio.volume = 1;			
						}
				}
		}
	
		/// <summary>
		/// Stops music playback when disabled
		/// </summary>
		public void SetMusicEnabled(bool a_val)
		{
				for(int i = 0; i < m_music.Length; i++)
				{
						GameObject go = m_music[i];
					
						if(go)
						{
								if(a_val == false)
								{
										// Stops playback only; enabling does not start any music
										// here.
										go.audio.Stop();						
								}
						}
				}
			
				m_musicEnabled = a_val;
				
				// Set player prefs Music
				PlayerPrefs.SetInt("Music", Convert.ToInt32(m_musicEnabled));	
		}
	
		/// <summary>
		/// Get whether the music is enabled or not
		/// </summary>
		public bool GetMusicEnabled()
		{
				return m_musicEnabled;
		}
	
	////////////////////
	// Music End
	////////////////////
	
	
	////////////////////
	// Effects (sound effects) Start
	////////////////////
	
		/// <summary>
		/// Sets the effects enabled.
		/// </summary>
		/// <param name='a_val'>
		/// If set to <c>true</c> a_val.
		/// </param>
		public void SetEffectsEnabled(bool a_val)
		{				
				m_effectsEnabled = a_val;
			
				// Set player prefs Effects
				PlayerPrefs.SetInt("Effects", Convert.ToInt32(m_effectsEnabled));	
		}
	
		/// <summary>
		/// Gets the effects enabled.
		/// </summary>
		/// <returns>
		/// The effects enabled.
		/// </returns>
		public bool GetEffectsEnabled()
		{
				return m_effectsEnabled;
		}
	
	////////////////////
	// Effects (sound effects) End
	////////////////////
	
	////////////////////
	// Graphics Start
	////////////////////
	
		/// <summary>
		/// Sets the high graphics effects if enabled or disabled
		/// </summary>
		/// <param name='a_val'>
		/// If set to <c>true</c>, set high graphics to a_val.
		/// </param>
		public void SetGraphicsToHigh(bool a_val)
		{				
				m_graphicsHigh = a_val;
			
				// Set player prefs GraphicsHigh
				PlayerPrefs.SetInt("GraphicsHigh", Convert.ToInt32(m_graphicsHigh));	
		}
	
		/// <summary>
		/// Gets if graphics are set to high.
		/// </summary>
		/// <returns>
		/// The high graphics enabled.
		/// </returns>
		public bool GetGraphicsAreSetHigh()
		{
				return m_graphicsHigh;
		}
	
	////////////////////
	// Graphics End
	////////////////////
	
	/// <summary>
	/// Checks if device can handle high graphics
	/// </summary>
	public void CheckIfDeviceCanHandleHighGraphics(bool a_displayMsg = false)
	{
			// IsLowGraphicDevice always returns false, so this block never runs.
			if(IsLowGraphicDevice())
			{
						GameObject notification = GameObject.FindWithTag("NotificationObj");

						if(notification && a_displayMsg)
						{
								notification.GetComponent<NotificationObj>().SetText("High Graphics have been disabled on your device");
								notification.GetComponent<NotificationObj>().Display(true, 5);
						}	
			
					m_graphicsHigh = false;
					PlayerPrefs.SetInt("GraphicsHigh", Convert.ToInt32(m_graphicsHigh));
			}	
	}
	
	/// <summary>
	/// Returns whether the device is treated as a low graphics device (currently never)
	/// </summary>
	public bool IsLowGraphicDevice()
	{		
			return false;
	}
	
	/// <summary>
	/// Returns the unique ID for the device
	/// </summary>
	/// <returns>
	/// The unique ID.
	/// </returns>
	public string GetUniqueID()
	{
		return m_uniqueID;
	}
	
	/// <summary>
	/// Returns if the device is connected to the internet
	/// </summary>
	/// <returns>
	/// Is Connected
	/// </returns>
	public bool IsConnectedToInternet()
	{
		return m_isConnectedToInternet;
	}
	
	/// <summary>
	/// Determines whether this instance has appoxee number changed.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance has appoxee number changed; otherwise, <c>false</c>.
	/// </returns>
	public bool HasAppoxeeNumberChanged()
	{
		return m_hasAppoxeeNumberChanged;
	}
	
	/// <summary>
	/// Sets if the appoxee number has changed from the false value
	/// </summary>
	/// <param name='a_value'>
	/// If set to <c>true</c> a_value.
	/// </param>
	public void SetHasAppoxeeNumberChanged(string a_value)
	{
		// Any other string leaves the flag unchanged.
		if(a_value == "true")
		{
			m_hasAppoxeeNumberChanged = true;
		}
		else if(a_value == "false")
		{
				m_hasAppoxeeNumberChanged = false;
		}
	}
	
	/// <summary>
	/// Checks the if device is connected to the internet and sets boolean. Should
	/// be ran after the device resumes from the apps pause state.
	/// </summary>
	public void RefreshCheckInternetConnection()
	{		
		// Any state other than carrier or LAN counts as offline. This is a snapshot and only
		// changes when this method is called again.
		if(iPhoneSettings.internetReachability == iPhoneNetworkReachability.ReachableViaCarrierDataNetwork ||
			iPhoneSettings.internetReachability == iPhoneNetworkReachability.ReachableViaLocalAreaNetwork)
		{
				m_isConnectedToInternet = true;
		}
		else
		{
				m_isConnectedToInternet = false;
		}
		
		if(m_debug)
			print("m_isConnectedToInternet: " + m_isConnectedToInternet);
	}
	
	/// <summary>
	/// Loads the level.
	/// </summary>
	/// <param name='a_sceneName'>
	/// A_scene name.
	/// </param>
	public void LoadLevel(String a_sceneName, bool a_goDirectToScene = false)
	{
		// Stored even on a direct load, so a later Loading scene would read the latest name.
		m_sceneAfterLoading = a_sceneName;			
		
		if(a_goDirectToScene)
		{
			Application.LoadLevel(a_sceneName);
		}
		else
		{
			// The Loading scene is expected to call GetSceneAfterLoading to find its target.
			Application.LoadLevel("Loading");				
		}
	}
	
	/// <summary>
	/// Gets the scene after loading.
	/// </summary>
	/// <returns>
	/// The scene after loading.
	/// </returns>
	public string GetSceneAfterLoading()
	{
		return m_sceneAfterLoading;
	}
	
		/// <summary>
		/// Counts reply btn hits in the specified scene; a hit in another scene starts the count again
		/// </summary>
		public void IncReplyBtnHits(string a_sceneName)
		{
				if(m_replyHitSceneName != a_sceneName)
				{
						m_replyHitSceneName = a_sceneName;
						m_replyBtnHits = 0;
				}
			
				m_replyBtnHits++;
		}
	
		/// <summary>
		/// Returns true if the user is stuck on a level, this method needs to be ran manually in case
		/// the player forgets to reset the state after a succesfull level finish
		/// </summary>
		public bool IsPlayerStuck()
		{
				if(m_replyBtnHits >= m_replyBtnHitsMax)
				{
						return true;
				}
			
				return false;
		}
	
		/// <summary>
		/// Resets the state as to if the player is stuck or not. This method should be called after every 
		/// level completion or else the player will be deemed stuck
		/// </summary>
		public void ResetIsPlayerStuck()
		{
				m_replyBtnHits = 0;		
		}
	
	// Sound Effects Start

	/// <summary>
	/// Plays the sound effect.
	/// </summary>
	/// <param name='a_sfxName'>
	/// A_sfx name.
	/// </param>
		public void PlaySoundEffect(string a_sfxName)
		{
				// Make sure that the sfx are enabled
				if(!m_effectsEnabled)
					return;
			
				for(int i = 0; i < m_sfxObjsStore.Count; i++)
				{
						GameObject go = m_sfxObjsStore[i] as GameObject;
					
						if(go)
						{
								if(go.name == a_sfxName && go.audio)
								{
										if(!go.audio.isPlaying)
										{
												go.audio.Play();
										}
								}
						}
				}
		}
	
		/// <summary>
		/// Return the corresponding sound effect game object holder with given name
		/// </summary>
		/// <returns>
		/// The sound effect.
		/// </returns>
		/// <param name='a_sfxName'>
		/// A_sfx name.
		/// </param>
		public GameObject GetSoundEffect(string a_sfxName)
		{
				for(int i = 0; i < m_sfxObjsStore.Count; i++)
				{
						GameObject go = m_sfxObjsStore[i] as GameObject;
					
						if(go)
						{
								if(go.name == a_sfxName)
									return go;
						}
				}
			
				return null;
		}
	
		/// <summary>
		/// Play the projectile block hit sound effect
		/// </summary>
		public void PlaySoundEffectProjectileHitBricks()
		{
				if(!m_effectsEnabled)
					return;
			
				// Drops the hit sound while any block-collision sound is still playing. This also
				// runs if the block sounds are missing.
				if(m_sfxBrickHitBrick_1 && m_sfxBrickHitBrick_2 && m_sfxBrickHitSand)
				{
						if(m_sfxBrickHitBrick_1.audio.isPlaying)
								return;
					
						if(m_sfxBrickHitBrick_2.audio.isPlaying)
								return;
					
						if(m_sfxBrickHitSand.audio.isPlaying)
								return;
				}
				
				// Play dull bounce sound instead of brick sounds
				PlaySoundEffectBlocked();
		}
	
		/// <summary>
		/// Plays the sound effect block hit block.
		/// </summary>
		public void PlaySoundEffectBlockHitBlock()
		{
				if(!m_effectsEnabled)
					return;
			
				if(m_sfxBrickHitSand && m_sfxBrickHitSand.audio.isPlaying)
						return;
			
				// Add random pitch to audio
				float randomPitchUpperBound = 1.15f;
				float randomPitchlowerBound = 0.95f;
				// Example: a draw of 1.05 plays the clip 5% higher in pitch and faster.
				float rndPitch = UnityEngine.Random.Range(randomPitchlowerBound, randomPitchUpperBound);
			
				// This line runs before any null check on the clip.
				m_sfxBrickHitBrick_1.audio.pitch = rndPitch;
			
				// Randomly select one of the audio files
				int random = UnityEngine.Random.Range(0, 2);
			
				switch(random)
				{
					case 0:				
								if(m_sfxBrickHitBrick_1)
								{
										if(!m_sfxBrickHitBrick_1.audio.isPlaying)
										{	
												m_sfxBrickHitBrick_1.audio.Play();
										}
										else
										{
												// Both branches restart the clip, so repeated hits
												// cut off the sound that is already playing.
												m_sfxBrickHitBrick_1.audio.Play();
										}
								}
								break;
					case 1:	
								if(m_sfxBrickHitBrick_2)
								{
										if(!m_sfxBrickHitBrick_2.audio.isPlaying)
										{	
												m_sfxBrickHitBrick_2.audio.Play();
										}
										else
										{
												m_sfxBrickHitBrick_2.audio.Play();
										}
								}
								break;
				}	
		}
	
		/// <summary>
		/// Plays the sound effect block hit sand.
		/// </summary>
		public void PlaySoundEffectBlockHitSand()
		{
				if(!m_effectsEnabled)
					return;
			
				if(m_sfxBrickHitSand)
						m_sfxBrickHitSand.audio.Play();
		}
	
		/// <summary>
		/// Plays the sound effect explode.
		/// </summary>
		public void PlaySoundEffectExplode()
		{
				if(!m_effectsEnabled)
					return;
			
				if(m_sfxExplode)
				{
						if(!m_sfxExplode.audio.isPlaying)
						{	
								m_sfxExplode.audio.Play();
						}
						else
						{
								m_sfxExplode.audio.Play();
						}
				}
		}
	
		/// <summary>
		/// Plays the sound effect blocked.
		/// </summary>
		public void PlaySoundEffectBlocked()
		{
				if(!m_effectsEnabled)
					return;
			
				// Add random pitch to audio
				float randomPitchUpperBound = 1.2f;
				float randomPitchlowerBound = 0.9f;
				float rndPitch = UnityEngine.Random.Range(randomPitchlowerBound, randomPitchUpperBound);
			
				// The pitch is set before the null check, so a missing clip throws here. The same
				// order appears in the other pitched effects.
				m_sfxBlocked.audio.pitch = rndPitch;
			
				if(m_sfxBlocked)
				{
						if(!m_sfxBlocked.audio.isPlaying)
						{	
								m_sfxBlocked.audio.Play();
						}
						else
						{
								m_sfxBlocked.audio.Play();
						}
				}
		}
	
		/// <summary>
		/// Plays the sound effect bounce.
		/// </summary>
		public void PlaySoundEffectBounce()
		{
				if(!m_effectsEnabled)
					return;
			
				// Add random pitch to audio
				float randomPitchUpperBound = 1.2f;
				float randomPitchlowerBound = 0.9f;
				float rndPitch = UnityEngine.Random.Range(randomPitchlowerBound, randomPitchUpperBound);
			
				m_sfxBounce.audio.pitch = rndPitch;
			
				if(m_sfxBounce)
				{
						if(!m_sfxBounce.audio.isPlaying)
						{	
								m_sfxBounce.audio.Play();
						}
						else
						{
								m_sfxBounce.audio.Play();
						}
				}
		}
	
		/// <summary>
		/// Plays the sound effect btn.
		/// </summary>
		public void PlaySoundEffectBtn()
		{		
				if(!m_effectsEnabled)
					return;
			
				// Add random pitch to audio
				float randomPitchUpperBound = 1.4f;
				float randomPitchlowerBound = 0.7f;
				float rndPitch = UnityEngine.Random.Range(randomPitchlowerBound, randomPitchUpperBound);
			
				m_sfxBtn.audio.pitch = rndPitch;
			
				if(m_sfxBtn)
				{
						if(!m_sfxBtn.audio.isPlaying)
						{	
								m_sfxBtn.audio.Play();
						}
						else
						{
								m_sfxBtn.audio.Play();
						}
				}	
		}

		/// <summary>
		/// Plays the sound effect unlock.
		/// </summary>
		public void PlaySoundEffectUnlock()
		{
				if(!m_effectsEnabled)
					return;
			
				if(m_sfxUnlock)
				{
						if(!m_sfxUnlock.audio.isPlaying)
						{	
								m_sfxUnlock.audio.Play();
						}
						else
						{
								m_sfxUnlock.audio.Play();
						}
				}	
		}
	
		/// <summary>
		/// Plays the sound effect star.
		/// </summary>
		public void PlaySoundEffectStar()
		{		
				if(!m_effectsEnabled)
					return;
			
				// Add random pitch to audio
				float randomPitchUpperBound = 1.15f;
				float randomPitchlowerBound = 0.9f;
				float rndPitch = UnityEngine.Random.Range(randomPitchlowerBound, randomPitchUpperBound);
			
				m_sfxStar.audio.pitch = rndPitch;
			
				if(m_sfxStar)
				{
						if(!m_sfxStar.audio.isPlaying)
						{	
								m_sfxStar.audio.Play();
						}
						else
						{
								m_sfxStar.audio.Play();
						}
				}	
		}
	
		/// <summary>
		/// Plays the sound effect swipe.
		/// </summary>
		public void PlaySoundEffectSwipe()
		{
				if(!m_effectsEnabled)
						return;
			
				// Add random pitch to audio
				float randomPitchUpperBound = 1.15f;
				float randomPitchlowerBound = 0.9f;
				float rndPitch = UnityEngine.Random.Range(randomPitchlowerBound, randomPitchUpperBound);
			
				m_sfxSwipe.audio.pitch = rndPitch;
			
				if(m_sfxSwipe)
				{
						if(!m_sfxSwipe.audio.isPlaying)
						{	
								m_sfxSwipe.audio.Play();
						}
						else
						{
								m_sfxSwipe.audio.Play();
						}
				}	
		}
	
		/// <summary>
		/// Plays the sound effect finish 
		/// </summary>
		public void PlaySoundEffectFinish()
		{
				if(!m_effectsEnabled)
						return;
			
				// Add random pitch to audio
				float randomPitchUpperBound = 1.15f;
				float randomPitchlowerBound = 0.9f;
				float rndPitch = UnityEngine.Random.Range(randomPitchlowerBound, randomPitchUpperBound);
			
				m_sfxFinish.audio.pitch = rndPitch;
			
				if(m_sfxFinish)
				{
						if(!m_sfxFinish.audio.isPlaying)
						{	
								m_sfxFinish.audio.Play();
						}
						else
						{
								m_sfxFinish.audio.Play();
						}
				}	
		}
	
		/// <summary>
		/// Plays the sound effect banana peel
		/// </summary>
		public void PlaySoundEffectBananaPeel()
		{
				if(!m_effectsEnabled)
						return;
			
				// Add random pitch to audio
				float randomPitchUpperBound = 1.15f;
				float randomPitchlowerBound = 0.9f;
				float rndPitch = UnityEngine.Random.Range(randomPitchlowerBound, randomPitchUpperBound);
			
				m_sfxBananaPeel.audio.pitch = rndPitch;
			
				if(m_sfxBananaPeel)
				{
						if(!m_sfxBananaPeel.audio.isPlaying)
						{	
								m_sfxBananaPeel.audio.Play();
						}
						else
						{
								m_sfxBananaPeel.audio.Play();
						}
				}	
		}
	
		/// <summary>
		/// Plays the sound effect cannon fires (to be used for the dark room cannon)
		/// </summary>
		public void PlaySoundEffectCannon()
		{
				if(!m_effectsEnabled)
						return;
			
				// Add random pitch to audio
				float randomPitchUpperBound = 1.15f;
				float randomPitchlowerBound = 0.9f;
				float rndPitch = UnityEngine.Random.Range(randomPitchlowerBound, randomPitchUpperBound);
			
				m_sfxCannon.audio.pitch = rndPitch;
			
				if(m_sfxCannon)
				{
						if(!m_sfxCannon.audio.isPlaying)
						{	
								m_sfxCannon.audio.Play();
						}
						else
						{
								m_sfxCannon.audio.Play();
						}
				}	
		}
	
	
		public void PlaySoundEffectElevatorReady()
		{
				if(!m_effectsEnabled)
						return;
			
				// Add random pitch to audio
				float randomPitchUpperBound = 1.15f;
				float randomPitchlowerBound = 0.9f;
				float rndPitch = UnityEngine.Random.Range(randomPitchlowerBound, randomPitchUpperBound);
			
				m_sfxElevatorReady.audio.pitch = rndPitch;
			
				if(m_sfxElevatorReady)
				{
						if(!m_sfxElevatorReady.audio.isPlaying)
						{	
								m_sfxElevatorReady.audio.Play();
						}
						else
						{
								m_sfxElevatorReady.audio.Play();
						}
				}	
		}
	
		public void PlaySoundEffectHammer()
		{
				if(!m_effectsEnabled)
						return;
			
				// Add random pitch to audio
				float randomPitchUpperBound = 1.15f;
				float randomPitchlowerBound = 0.9f;
				float rndPitch = UnityEngine.Random.Range(randomPitchlowerBound, randomPitchUpperBound);
			
				m_sfxHammer.audio.pitch = rndPitch;
			
				if(m_sfxHammer)
				{
						if(!m_sfxHammer.audio.isPlaying)
						{	
								m_sfxHammer.audio.Play();
						}
						else
						{
								m_sfxHammer.audio.Play();
						}
				}	
		}
	
		public void PlaySoundEffectPop()
		{
				if(!m_effectsEnabled)
						return;
			
				// Add random pitch to audio
				float randomPitchUpperBound = 1.15f;
				float randomPitchlowerBound = 0.9f;
				float rndPitch = UnityEngine.Random.Range(randomPitchlowerBound, randomPitchUpperBound);
			
				m_sfxPop.audio.pitch = rndPitch;
			
				if(m_sfxPop)
				{
						if(!m_sfxPop.audio.isPlaying)
						{	
								m_sfxPop.audio.Play();
						}
						else
						{
								m_sfxPop.audio.Play();
						}
				}	
		}
	// Sound Effects End
	
	
	// Application state Start
	
		private float m_currentTimeStampOnPause;
		/// <summary>
		/// 604800 s is 7 × 24 × 3600.
		/// </summary>
		private float m_timeToIssueFreeBall = 604800; // one week in seconds
		
		/// <summary>
		/// Raises the application pause event.
		/// </summary>
		/// <param name='a_paused'>
		/// If set to <c>true</c> a_paused.
		/// </param>
		void OnApplicationPause(bool a_paused)
		{
				if(a_paused)
				{
						// realtimeSinceStartup keeps counting during suspension, so the difference
						// on resume is the time spent away.
						m_currentTimeStampOnPause = Time.realtimeSinceStartup;
				}
				else
				{
					// Refresh RefreshCheckInternetConnection
					RefreshCheckInternetConnection();
					 
					// The branch body is empty, so the elapsed time has no effect.
					if((Time.realtimeSinceStartup - m_currentTimeStampOnPause) > m_timeToIssueFreeBall && EncryptedPlayerPrefs.GetInt("EEB", 0) == 1)
					{
					}				
				}
		}
	
		// Application state Close
}
