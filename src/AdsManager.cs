using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The ads of both scenes. It sits on the GameManager prefab beside ButtonClickSoundScript, so it
/// persists with it. A finished rewarded video pays the reward that PlayerInfo.rewardPlayer owes.
/// </summary>
public class AdsManager : MonoBehaviour
{
    public string gameId;

    /// <summary>
    /// Set before showInterstitial, which clears it, so each request shows one ad.
    /// </summary>
    public bool interStitialCheck;

    void Awake()
    {
        Advertisement.Initialize(gameId);
    }

    public void showBanner()
    {
        Advertisement.Banner.Show("banner");
    }

    public void hideBanner()
    {
        Advertisement.Banner.Hide();
    }

    public void showNative()
    {
        Advertisement.Banner.Show("native");
    }

    public void hideNative()
    {
        Advertisement.Banner.Hide();
    }

    public void showInterstitial()
    {
        if (interStitialCheck)
        {
            interStitialCheck = false;
            Advertisement.Show("interstitial");
        }
    }

    public void showSkipableVideoAdd()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show("video");
        }
    }

    public void showNonSkipableVideoAdd()
    {
        if (Advertisement.IsReady())
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = handleShowResult;
            Advertisement.Show("rewardedVideo", options);
        }
    }

    void handleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished && PlayerInfo.rewardPlayer)
        {
            PlayerInfo.rewardPlayer = false;
            PlayerInfo.totalCash += 200;
            PlayerInfo.SaveValues();
        }
    }
}
