/*
 * Runs the main menu scene: a timed loading bar, then the main menu, settings, vehicle selection,
 * a first-run story sequence, a rewarded-video button and a quit confirmation, with ad calls at
 * several steps. Awake loads PlayerInfo and sets up the screens, and Start begins the loading bar
 * and finds the AdsManager. Update advances the bar, keeps the cash label current, routes Escape
 * to the quit window and watches the static endStory flag. Sound and music toggles follow the same
 * shown-when-on button pair rule as in LevelManager.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class ScreenManager : MonoBehaviour
{
    public GameObject mainMenuScreen;
    public GameObject vehicleSelectionScreen;
    public GameObject loadingScreen;
    public GameObject settingsMenuScreen;
    public GameObject[] musicButtons;
    public GameObject[] soundButtons;

    public GameObject gameManagerPrefab;

    public GameObject windowPreClose;
    bool winPreCloseActive;

    public Text totalCashText;

    AdsManager adsManagerScript;
   public GameObject watchVideoButtonGameObject,videoNotAvailableTextGameObject;

    /// <summary>
    /// storyMode is static, so once playButtonButton clears it the story is skipped for the rest of
    /// the run. endStory is consumed and cleared in Update.
    /// </summary>
    public static bool storyMode=true;
    public static bool endStory;
    public GameObject vehicleGarrage,vehicleStoryMode;

    //loadingScreenVariables
    public Text gameNameText;
    bool startLoadingCheck;
    bool stopLoadingCheck;
    public Image loadingBarSlider;
    public Text loadingPercentageText;

    void Awake()
    {
        gameNameText.text = ProductInfo.gameName;

        Time.timeScale = 1;

        // PlayerInfo is loaded before the reads below that depend on it.
        PlayerInfo.Init();

        if (PlayerInfo.isGameStartedForFirstTime)
        {

            // The flag is cleared before spawning, so the GameManager prefab is created only on an
            // Awake that finds it true.
            PlayerInfo.isGameStartedForFirstTime = false;

            GameObject mGm = Instantiate(gameManagerPrefab, transform.position, Quaternion.identity);
            mGm.name = "GameManager";

        }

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


        // Only the loading screen starts visible; the main menu appears when the bar in Update
        // fills.
        loadingScreen.SetActive(true);
       settingsMenuScreen.SetActive(false);
        mainMenuScreen.SetActive(false);
        vehicleSelectionScreen.SetActive(false);
        totalCashText.text = "$" + PlayerInfo.totalCash.ToString();

        watchVideoButtonGameObject.SetActive(true);
        videoNotAvailableTextGameObject.SetActive(false);

    }
    // Use this for initialization
    void Start()
    {

        windowPreClose.SetActive(false);

        startLoadingCheck = true;
        loadingBarSlider.fillAmount = 0;
        loadingPercentageText.text = "0%";

        // adsManagerScript is first set here, and the button handlers below use it without a null
        // check, so they need an AdsManager in the scene.
        adsManagerScript = FindObjectOfType<AdsManager>();
		adsManagerScript.showBanner ();

    }

    // Update is called once per frame
    void Update()
    {

        // Refreshed every frame so that cash changed by other scripts shows at once.
        totalCashText.text = "$" + PlayerInfo.totalCash.ToString();

        if (startLoadingCheck)
        {
            if (loadingBarSlider.fillAmount < 1)
            {
                // At 0.15 per second, the bar fills in about 6.7 seconds of scaled time; Awake set
                // timeScale to 1.
                loadingBarSlider.fillAmount += Time.deltaTime * 0.15f;
                if (loadingBarSlider.fillAmount % 2 == 0)
                {
                    loadingBarSlider.fillAmount += 0.2f;
                }
            }
            if (loadingBarSlider.fillAmount >= 1)
            {
                startLoadingCheck = false;
                stopLoadingCheck = true;
            }


            if (stopLoadingCheck)
            {
                stopLoadingCheck = false;
                loadingScreen.SetActive(false);

                mainMenuScreen.SetActive(true);

                // Unlike the button handlers, this path checks adsManagerScript for null and still
                // opens the menu without one.
                if (adsManagerScript != null)
                {

                    adsManagerScript.interStitialCheck = true;

                    adsManagerScript.showInterstitial();

					adsManagerScript.hideBanner ();

					adsManagerScript.showNative ();
					adsManagerScript.showSkipableVideoAdd ();
					
                }
            }
            loadingPercentageText.text = (loadingBarSlider.fillAmount * 100).ToString("00") + "%";
        }



        // On Android the back button is reported as Escape, so it opens or closes the quit window.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            quitGameButton();
        }

        if (endStory)
        {
			endStory=false;
            // Waits three seconds before the garage replaces the story vehicle.
            StartCoroutine(waitAndOpenGarage(3));
        }
    }


    /// <summary>
    /// After the given seconds, hides the story vehicle and opens the garage.
    /// </summary>
    IEnumerator waitAndOpenGarage(float seconds)
    {
		yield return new WaitForSeconds(seconds);
		
		vehicleStoryMode.SetActive(false);
		
		vehicleGarrage.SetActive(true);
		vehicleSelectionScreen.SetActive(true);
    }

    public void playButtonButton()
    {
        ButtonClickSoundScript.buttonClickAudioPlay = true;

		adsManagerScript.hideNative();

        mainMenuScreen.SetActive(false);

		// The key defaults to 1 when it was never saved, so the story vehicle is shown only while
		// the saved key is unset or 1. Writing 0 makes later launches go straight to the garage.
		int stValue=PlayerPrefs.GetInt("gameStartedForFirstTimeKey",1);



		if (storyMode  && stValue==1)
		{
			storyMode = false;
			vehicleStoryMode.SetActive(true);
			PlayerPrefs.SetInt("gameStartedForFirstTimeKey",0);
		}
		else {


			vehicleGarrage.SetActive(true);
			vehicleSelectionScreen.SetActive(true);
		}



    }

    public void moreGamesButton()
    {
        ButtonClickSoundScript.buttonClickAudioPlay = true;

		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }
    public void settings()
    {
        ButtonClickSoundScript.buttonClickAudioPlay = true;
       settingsMenuScreen.SetActive(true);

    }

    public void closeSettingsButton()
    {
        ButtonClickSoundScript.buttonClickAudioPlay = true;
       settingsMenuScreen.SetActive(false);
    }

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


    /// <summary>
    /// Returns to the main menu; vehicleGarrage is left as it is.
    /// </summary>
    public void vehicleSelectionBackButton()
    {
        ButtonClickSoundScript.buttonClickAudioPlay = true;
		vehicleSelectionScreen.SetActive (false);


        mainMenuScreen.SetActive(true);

		adsManagerScript.showNative ();



    }

    public void watchVideoButton()
    {

        // rewardPlayer is set before the non-skippable ad is requested, and only when
        // Advertisement.IsReady reports an ad can be shown.
        if (Advertisement.IsReady())
        {

            PlayerInfo.rewardPlayer = true;
			adsManagerScript.showNonSkipableVideoAdd ();

        }
        else
        {

            // Without an ad, the button is swapped for the not-available text, and coolDownTime
            // swaps them back after two seconds.
            watchVideoButtonGameObject.SetActive(false);

            videoNotAvailableTextGameObject.SetActive(true);

            StartCoroutine(coolDownTime());
        }
    }

    IEnumerator coolDownTime()
    {

        yield return new WaitForSeconds(2f);

        watchVideoButtonGameObject.SetActive(true);

        videoNotAvailableTextGameObject.SetActive(false);


    }

    /// <summary>
    /// Toggles the quit window. The first call opens it, hides the menu and runs the ads; the next
    /// call, from Escape or this button, closes it and shows the menu again.
    /// </summary>
    public void quitGameButton()
    {
        ButtonClickSoundScript.buttonClickAudioPlay = true;
        if (!winPreCloseActive)
        {

            winPreCloseActive = true;

            windowPreClose.SetActive(true);
            mainMenuScreen.SetActive(false);
          
			adsManagerScript.hideNative();

            adsManagerScript.interStitialCheck = true;

            adsManagerScript.showInterstitial();

            adsManagerScript.showNonSkipableVideoAdd();

        }
        else
        {

            winPreCloseActive = false;
           
			windowPreClose.SetActive(false);
            mainMenuScreen.SetActive(true);

			adsManagerScript.showNative();
        }

    }

    /// <summary>
    /// Closes the window like the second branch of quitGameButton, but without showNative.
    /// </summary>
    public void buttonNo()
    {
        winPreCloseActive = false;
        
		windowPreClose.SetActive(false);
        mainMenuScreen.SetActive(true);
        ButtonClickSoundScript.buttonClickAudioPlay = true;
    }

    public void buttonYes()
    {
        ButtonClickSoundScript.buttonClickAudioPlay = true;

        // Application.Quit has no effect in the editor.
        Application.Quit();
    }

    public void buttonRate()
    {
        ButtonClickSoundScript.buttonClickAudioPlay = true;
       Application.OpenURL ("https://play.google.com/store/apps/details?id=com.examplestudio.racinggame");
    }

}
