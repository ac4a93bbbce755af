/*
 * Drives one level button on the selection screen. It shows the level's 1-based number, its reward
 * and its lock state from PlayerInfo, and on press it hands the level to LevelManager through its
 * static fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelStatusChecker : MonoBehaviour
{

    public GameObject lockIcon;
    public GameObject unlockIcon;
    public GameObject levelSelectionScreen;
    public GameObject vehicleControlsPanel;
    public int level_Id;
    public Text levelText,rewardText;

    // Use this for initialization
    void Start()
    {
        updateLevelData();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void updateLevelData()
    {

        levelText.text = "LEVEL  " + (level_Id + 1);
		rewardText.text = "Reward: $" + PlayerInfo.levelRewardData [level_Id];

        if (PlayerInfo.unlockedLevels[level_Id]==1 )
        {
            lockIcon.SetActive(false);
            unlockIcon.SetActive(true);
        }
        else {

            lockIcon.SetActive(true);
            unlockIcon.SetActive(false);
        }
    }

    public void loadLevel()
    {
        // Only unlocked levels load, and setting isLevelSelected makes LevelManager's Update show
        // the level and spawn the vehicle. A locked level only plays the error sound.
        if (PlayerInfo.unlockedLevels[level_Id]==1) {

            ButtonClickSoundScript.buttonClickAudioPlay = true;
            LevelManager.level_Id = level_Id;

            LevelManager.isLevelSelected = true;

            levelSelectionScreen.SetActive(false);

            vehicleControlsPanel.SetActive(true);
        }
        else
        {
            ButtonClickSoundScript.errorDisplayAduioPlay = true;

        }
    }


}
