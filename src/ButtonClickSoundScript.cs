/*
 * Plays one-shot UI sounds and switches the menu and gameplay music objects in response to static
 * flags that other scripts raise, such as LevelManager and ScreenManager setting
 * buttonClickAudioPlay. Each frame Update consumes the one-shot flags by clearing them and playing
 * their clip, and matches the two music objects' active state to the music flags. Awake reads the
 * saved sound and music settings from PlayerInfo and keeps this object alive across scene loads,
 * so the flags still work after a scene change.
 */
using UnityEngine;

public class ButtonClickSoundScript : MonoBehaviour
{

    /// <summary>
    /// One-shot requests: a caller sets one to true, and Update clears it on the next frame it runs
    /// with sound enabled. While sound is off these flags stay set.
    /// </summary>
    public static bool buttonClickAudioPlay=false;
    public static bool errorDisplayAduioPlay;
    public static bool trapInjectAudioPlay;
    public static bool gameWinSoundPlay;

    public static bool stopAllSounds;

    public AudioClip buttonClickSound;
    public AudioClip errorDisplaySound;
    public AudioClip gameWinSound;
    public AudioClip trapInjectedSound;

    public static bool isGamePlayBackGroundSoundPlaying;
    public static bool isMenuBackGroundSoundPlaying;
    public GameObject gamePlaybackGroundSound;
    public GameObject menuBackGroundSound;


    AudioSource buttonAudioSource;

    public static bool isSoundEnabled;
    public static bool isMusicEnabled;


    // Use this for initialization
    void Awake()
    {

        if (PlayerInfo.soundOnOffState == 1)
        {
            isSoundEnabled = true;
           
        }
        else
        {
            isSoundEnabled = false;
           
        }


        if (PlayerInfo.musicOnOffState == 1)
        {
            isMusicEnabled = true;
           
        }
        else
        {
            isMusicEnabled = false;
         
        }


        DontDestroyOnLoad(gameObject);

        gamePlaybackGroundSound.SetActive(false);
        menuBackGroundSound.SetActive(false);
        // Both music objects start inactive, so with this flag set and music enabled the first
        // Update turns the menu music on.
        isMenuBackGroundSoundPlaying = true;

    }
    void Start()
    {
        buttonAudioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
			if (isSoundEnabled) {

			if (stopAllSounds) {
				stopAllSounds = false;
				buttonAudioSource.Stop ();
			}

				if (buttonClickAudioPlay) {
					buttonClickAudioPlay = false;
					buttonAudioSource.PlayOneShot (buttonClickSound);
				}
				if (errorDisplayAduioPlay) {
					errorDisplayAduioPlay = false;
					buttonAudioSource.PlayOneShot (errorDisplaySound);
				}
				if (trapInjectAudioPlay) {
					trapInjectAudioPlay = false;

					buttonAudioSource.PlayOneShot (trapInjectedSound);
				}

			if (gameWinSoundPlay) {
				gameWinSoundPlay = false;

				buttonAudioSource.PlayOneShot (gameWinSound);
			}

			}

		// Music off forces both objects inactive but keeps the flags, so turning music back on
		// restores whichever one was selected.
		if (isMusicEnabled) {
			if (isGamePlayBackGroundSoundPlaying && !gamePlaybackGroundSound.activeSelf) {
				gamePlaybackGroundSound.SetActive (true);
			}


			if (isMenuBackGroundSoundPlaying && !menuBackGroundSound.activeSelf) {
				menuBackGroundSound.SetActive (true);
			}

			if (!isMenuBackGroundSoundPlaying && menuBackGroundSound.activeSelf) {
				menuBackGroundSound.SetActive (false);
			}

			if (!isGamePlayBackGroundSoundPlaying && gamePlaybackGroundSound.activeSelf) {
				gamePlaybackGroundSound.SetActive (false);
			}
		} else {
			if (menuBackGroundSound.activeSelf ) {
				menuBackGroundSound.SetActive (false);
			}

			if (gamePlaybackGroundSound.activeSelf ) {
				gamePlaybackGroundSound.SetActive (false);
			}






		}

    }
}
