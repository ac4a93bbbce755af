/*
 * Runs the gameplay scene: picking a level, a timed loading bar, spawning the chosen vehicle, and
 * the completed, failed and pause screens, together with ad calls and the sound, music and control
 * toggles. Other scripts talk to it through static flags, and Update consumes each flag once by
 * clearing it. A replay or next level goes through replayLevel and then resetLevel, which starts
 * the loading bar. When the bar fills, Update sets isLevelSelected and, in the same frame, shows
 * the level and calls loadVehicle.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{

    public GameObject windowRateMeScreen;
    public GameObject likeGame, rateGame;

    public GameObject[] Levels;

    public GameObject[] vehicles;


    public Transform[] playerInitialLevelPositions;
    public Transform vehiclePosition;

    public CarMirrorCamera mirrorCameraScript;
    public VehicleCamera carMainCamera;


    public GameObject loadingScreen;
    public GameObject levelCompletedScreen;
    public GameObject levelFailedScreen;
    public GameObject pauseScreen;

    public Transform level_reset_vehicle_pos;

    public static bool isLevelCompleted;
    public static bool isLevelFailed;
    /// <summary>
    /// Read by other scripts to choose the steering control; changeControls always leaves it
    /// opposite to steerControlCheck.
    /// </summary>
    public static bool isSteerControlActive = true;

	bool steerControlCheck = true;

    public GameObject levelSelectionScreen;
    GameObject PlayerVehicle;


    AdsManager adsManagerScript;

    public static int level_Id;
    public static bool isLevelSelected;

    public GameObject[] controlsType;

    public Text levelText;
    public GameObject GUI_Canvas;

    bool startLoadingCheck;
    bool stopLoadingCheck;
    public Image loadingBarSlider;
    public Text loadingPercentageText;

    public Text levelRewardText;

    public Text totalCashText;

    public GameObject[] musicButtons;
    public GameObject[] soundButtons;
    // Use this for initialization
    void Awake()
    {

        // Runs the toggle once at load: steerControlCheck starts true, so play begins with
        // steering active and controlsType[1] shown.
        changeControls();


        totalCashText.text = "$" + PlayerInfo.totalCash.ToString();

        // Index 0 of each button pair is shown while the setting is on and index 1 while it is
        // off; the toggle methods below keep the same rule.
        if (PlayerInfo.soundOnOffState == 1)
        {
            soundButtons[0].SetActive(true);
            soundButtons[1].SetActive(false);

        }
        else
        {
            soundButtons[0].SetActive(false);
            soundButtons[1].SetActive(true);

        }

        if (PlayerInfo.musicOnOffState == 1)
        {
            musicButtons[0].SetActive(true);
            musicButtons[1].SetActive(false);

        }
        else
        {
            musicButtons[0].SetActive(false);
            musicButtons[1].SetActive(true);

        }

        adsManagerScript = FindObjectOfType<AdsManager>();


    }

    void Start()
    {


        // Resets time in case the previous scene left the game paused with timeScale 0.
        Time.timeScale = 1;

        for (int i = 0; i < Levels.Length; i++)
        {
            Levels[i].SetActive(false);
        }
        loadingScreen.SetActive(false);
		levelSelectionScreen.SetActive (true);

		adsManagerScript.showNative ();
    }


    void loadVehicle()
    {

        // Spawns the prefab at index PlayerInfo.currentVehicle and names it after that index, for
        // example index 2 gives "Car2".
        PlayerVehicle = Instantiate(vehicles[PlayerInfo.currentVehicle], vehiclePosition.position, vehiclePosition.rotation);
        PlayerVehicle.name = "Car" + PlayerInfo.currentVehicle.ToString();

        mirrorCameraScript.enabled = true;

        carMainCamera.enabled = true;



        // Switching these flags makes ButtonClickSoundScript turn the menu music off and the
        // gameplay music on in its next Update.
        ButtonClickSoundScript.isMenuBackGroundSoundPlaying = false;

        ButtonClickSoundScript.isGamePlayBackGroundSoundPlaying = true;


    }



    public void replayLevel()
    {

        Time.timeScale = 1;

        ButtonClickSoundScript.buttonClickAudioPlay = true;

		adsManagerScript.hideNative ();

		adsManagerScript.showBanner ();

        loadingScreen.SetActive(true);
        levelCompletedScreen.SetActive(false);
        levelFailedScreen.SetActive(false);
        pauseScreen.SetActive(false);
		// Puts the gear back to its non-forward state and refreshes its controls before the level
		// restarts.
		GearScript.instance.isForwardDrive = false;
		GearScript.instance.changeControls ();
        StartCoroutine(resetLevel());

    }


    IEnumerator resetLevel()
    {






        // The cameras are disabled and the vehicle is removed at once, not at frame end, so the
        // loading pass starts with no vehicle in the scene. loadVehicle enables the cameras again.
        mirrorCameraScript.enabled = false;
        carMainCamera.enabled = false;
        mirrorCameraScript.gameObject.SetActive(true);
        DestroyImmediate(PlayerVehicle);
        yield return new WaitForSeconds(0.1f);

        startLoadingCheck = true;
        loadingBarSlider.fillAmount = 0;
        loadingPercentageText.text = "0%";

    }

    public void main_Menu()
    {

        Time.timeScale = 1;

        ButtonClickSoundScript.buttonClickAudioPlay = true;
        ButtonClickSoundScript.isMenuBackGroundSoundPlaying = true;
        ButtonClickSoundScript.isGamePlayBackGroundSoundPlaying = false;

		adsManagerScript.hideNative ();

        SceneManager.LoadScene(0);
    }

    public void pauseGameButton()
    {
        ButtonClickSoundScript.buttonClickAudioPlay = true;
        pauseScreen.SetActive(true);

		adsManagerScript.showSkipableVideoAdd ();



		adsManagerScript.interStitialCheck = true;

		adsManagerScript.showInterstitial ();

        // timeScale 0 freezes scaled time and physics until resumeGame sets it back to 1.
        Time.timeScale = 0;
    }

    public void resumeGame()
    {

        Time.timeScale = 1;

        ButtonClickSoundScript.buttonClickAudioPlay = true;
        pauseScreen.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {

        if (startLoadingCheck)
        {
            // At 0.25 per second, the bar fills in about four seconds of scaled time.
            if (loadingBarSlider.fillAmount < 1)
            {
                loadingBarSlider.fillAmount += Time.deltaTime * 0.25f;
                if (loadingBarSlider.fillAmount % 2 == 0)
                {
                    loadingBarSlider.fillAmount += 0.3f;
                }
            }
            if (loadingBarSlider.fillAmount >= 1)
            {
                startLoadingCheck = false;
                stopLoadingCheck = true;
            }


            // Becomes true in the same frame the bar reaches 1, so this block runs at once and
            // sets isLevelSelected, which the check further down handles in that same frame.
            if (stopLoadingCheck)
            {
                stopLoadingCheck = false;

                isLevelSelected = true;

                loadingScreen.SetActive(false);

				adsManagerScript.hideBanner ();

				adsManagerScript.showNative ();
            }
            // Shows the fill as a two-digit percentage, for example 0.05 gives "05%" and 1 gives
            // "100%".
            loadingPercentageText.text = (loadingBarSlider.fillAmount * 100).ToString("00") + "%";
        }





        if (isLevelSelected)
        {
            isLevelSelected = false;
			// Clamps an out-of-range id to the last level, for example with 5 levels an id of 7
			// becomes 4.
			if (level_Id >= Levels.Length) {
				level_Id = Levels.Length - 1;
			}
			Levels [level_Id].SetActive (true);
            int id = level_Id + 1;
            levelText.text = "Level: " + id;

            loadVehicle();

        }

        if (isLevelCompleted)
        {
            isLevelCompleted = false;
            levelRewardText.text = "You Earned: $" + PlayerInfo.levelRewardData[level_Id];
            levelCompletedScreen.SetActive(true);

            levelCompleted_Failed_Fun();

            // Unlocks the next level only if it exists in unlockedLevels, so finishing the last
            // level unlocks nothing.
            if (level_Id + 1 < PlayerInfo.unlockedLevels.Length)
            {

                PlayerInfo.unlockedLevels[level_Id + 1] = 1;
            }

            PlayerInfo.totalCash += PlayerInfo.levelRewardData[level_Id];

            PlayerInfo.SaveValues();

            totalCashText.text = "$" + PlayerInfo.totalCash.ToString();



            // Counted on both completion and failure. With showLikeWindowAgain at 1, the rate
            // prompt opens once the counter passes 2, for example after the third finished or
            // failed level when it starts at 0.
            PlayerInfo.gameOverCounter++;
            PlayerInfo.SaveValues();
            if (PlayerInfo.showLikeWindowAgain == 1 && PlayerInfo.gameOverCounter > 2)
            {

                windowRateMeScreen.SetActive(true);
                likeGame.SetActive(true);
                rateGame.SetActive(false);
            }
        }

        if (isLevelFailed)
        {
            isLevelFailed = false;
            levelFailedScreen.SetActive(true);

            levelCompleted_Failed_Fun();



            PlayerInfo.gameOverCounter++;
            PlayerInfo.SaveValues();
            if (PlayerInfo.showLikeWindowAgain == 1 && PlayerInfo.gameOverCounter > 2)
            {

                windowRateMeScreen.SetActive(true);
                likeGame.SetActive(true);
                rateGame.SetActive(false);
            }
        }
    }


    /// <summary>
    /// End-of-level cleanup shared by completion and failure: it raises interStitialCheck before
    /// showInterstitial, as pauseGameButton does, then removes the cameras and vehicle the same way
    /// resetLevel does.
    /// </summary>
    void levelCompleted_Failed_Fun()
    {

        adsManagerScript.interStitialCheck = true;

        adsManagerScript.showInterstitial();


        mirrorCameraScript.enabled = false;
        carMainCamera.enabled = false;
        mirrorCameraScript.gameObject.SetActive(true);
        DestroyImmediate(PlayerVehicle);
    }
    /// <summary>
    /// Hides every level, moves to the next id and replays. On the last level the clamp keeps the
    /// id, so the last level is played again.
    /// </summary>
    public void nextLevelButton()
    {

        for (int i = 0; i < Levels.Length; i++)
        {
            Levels[i].SetActive(false);
        }
        level_Id++;
		if (level_Id >= Levels.Length) {
			level_Id = Levels.Length - 1;
		}
        replayLevel();
    }

    public void changeControls()
    {
        ButtonClickSoundScript.buttonClickAudioPlay = true;
		// steerControlCheck decides which branch the next call takes, so each call flips between
		// the two control panels.
		if (steerControlCheck)
        {

            isSteerControlActive = true;
			steerControlCheck = false;

            controlsType[0].SetActive(false);
            controlsType[1].SetActive(true);
        }
        else
        {
            isSteerControlActive = false;
			steerControlCheck = true;

            controlsType[0].SetActive(true);
            controlsType[1].SetActive(false);
        }

    }


    /// <summary>
    /// Flips sound from ButtonClickSoundScript's current flag, updates the button pair and saves
    /// the new state through PlayerInfo.
    /// </summary>
    public void soundOnOFFButton()
    {
        ButtonClickSoundScript.buttonClickAudioPlay = true;
        if (!ButtonClickSoundScript.isSoundEnabled)
        {
            soundButtons[0].SetActive(true);
            soundButtons[1].SetActive(false);
            ButtonClickSoundScript.isSoundEnabled = true;
            PlayerInfo.soundOnOffState = 1;

        }
        else
        {

            soundButtons[1].SetActive(true);
            soundButtons[0].SetActive(false);
            ButtonClickSoundScript.isSoundEnabled = false;
            PlayerInfo.soundOnOffState = 0;
        }
        PlayerInfo.SaveValues();
    }

    public void musicOnOffButton()
    {
        ButtonClickSoundScript.buttonClickAudioPlay = true;
        if (!ButtonClickSoundScript.isMusicEnabled)
        {
            musicButtons[0].SetActive(true);
            musicButtons[1].SetActive(false);
            ButtonClickSoundScript.isMusicEnabled = true;
            PlayerInfo.musicOnOffState = 1;

        }
        else
        {
            musicButtons[1].SetActive(true);
            musicButtons[0].SetActive(false);
            ButtonClickSoundScript.isMusicEnabled = false;
            PlayerInfo.musicOnOffState = 0;

        }

        PlayerInfo.SaveValues();
    }



    public void RateGameButton()
    {

		Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.racinggame");

    }
    public void likeGameYes()
    {

        likeGame.SetActive(false);
        rateGame.SetActive(true);
    }

    /// <summary>
    /// Setting showLikeWindowAgain to 0 stops the Update checks from opening the prompt again, and
    /// the like panel is put back as the window's first panel.
    /// </summary>
    public void likeGameNo()
    {
        PlayerInfo.showLikeWindowAgain = 0;
        windowRateMeScreen.SetActive(false);

        likeGame.SetActive(true);
        rateGame.SetActive(false);

        PlayerInfo.SaveValues();
    }

    /// <summary>
    /// Opens the store page and, like likeGameNo, turns the prompt off and saves.
    /// </summary>
    public void rateGameFun()
    {
       
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.racinggame");

        PlayerInfo.showLikeWindowAgain = 0;
        windowRateMeScreen.SetActive(false);

        PlayerInfo.SaveValues();

    }

}
