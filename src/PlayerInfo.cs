/*
 * Keeps the player's settings, cash, chosen vehicle, counters and level unlocks in static fields
 * that every screen shares. Init replaces them with the PlayerPrefs values, falling back to the
 * same defaults the field initializers use. SaveValues writes each of them back under the field's
 * own name, and unlockedLevels gets one key per index, unlockedLevels0 to unlockedLevels4.
 */
using UnityEngine;

/// <summary>
/// The player's state, saved in PlayerPrefs. isGameStartedForFirstTime and rewardPlayer last only
/// while the program runs.
/// </summary>
public class PlayerInfo
{
    public static int soundOnOffState = 1;
    public static int musicOnOffState = 1;
    public static int totalCash;
    public static int currentVehicle;
    public static int gameOverCounter;
    public static int showLikeWindowAgain = 1;

    // One entry per level: 1 is unlocked. Only the first level is unlocked on a fresh install.
    public static int[] unlockedLevels = { 1, 0, 0, 0, 0 };
    /// <summary>
    /// Indexed by level like unlockedLevels, but neither Init nor SaveValues reads or writes it.
    /// </summary>
    public static int[] levelRewardData = { 100, 200, 300, 400, 500 };

    public static bool isGameStartedForFirstTime = true;
    public static bool rewardPlayer;

    public static void Init()
    {
        soundOnOffState = PlayerPrefs.GetInt("soundOnOffState", 1);
        musicOnOffState = PlayerPrefs.GetInt("musicOnOffState", 1);
        totalCash = PlayerPrefs.GetInt("totalCash", 0);
        currentVehicle = PlayerPrefs.GetInt("currentVehicle", 0);
        gameOverCounter = PlayerPrefs.GetInt("gameOverCounter", 0);
        showLikeWindowAgain = PlayerPrefs.GetInt("showLikeWindowAgain", 1);
        for (int i = 0; i < unlockedLevels.Length; i++)
        {
            unlockedLevels[i] = PlayerPrefs.GetInt("unlockedLevels" + i, i == 0 ? 1 : 0);
        }
    }

    public static void SaveValues()
    {
        // Each SetInt rewrites the whole PlayerPrefs file, so one SaveValues call writes it 11
        // times (6 fields plus 5 levels).
        PlayerPrefs.SetInt("soundOnOffState", soundOnOffState);
        PlayerPrefs.SetInt("musicOnOffState", musicOnOffState);
        PlayerPrefs.SetInt("totalCash", totalCash);
        PlayerPrefs.SetInt("currentVehicle", currentVehicle);
        PlayerPrefs.SetInt("gameOverCounter", gameOverCounter);
        PlayerPrefs.SetInt("showLikeWindowAgain", showLikeWindowAgain);
        for (int i = 0; i < unlockedLevels.Length; i++)
        {
            PlayerPrefs.SetInt("unlockedLevels" + i, unlockedLevels[i]);
        }
    }
}
