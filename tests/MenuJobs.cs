/*
 * Drives the menu scene through scripted runs, reading each show's dump and the ad, sound, url and
 * quit lines logged between shows. Timed waits check the loading bar, the story, the garage intro
 * and the not-available message. A second run on the same folder checks what a new run keeps:
 * whether the story has been seen, the sound and music settings, and the rewarded cash. The noFill
 * argument makes the rewarded video unavailable.
 */
using System.Linq;
using Xunit;
using static Example;

/// <summary>
/// The menu scene's jobs (shared/jobs.md 1-9).
/// </summary>
public class MenuJobs
{
    /// <summary>
    /// Shows land at 0, 0.02, 3.02 and 7.02 seconds. The banner ad appears before the first show,
    /// and the loading bar goes from 0% to 45% by 3.02 seconds. Between 3.02 and 7.02, the ad lines
    /// must be exactly: interstitial shown, banner hidden, native shown, video shown, in that
    /// order. By 7.02 the main menu has replaced the loading screen.
    /// </summary>
    [Fact]
    public void LaunchShowsLoadingBarThenMainMenuWithAds()
    {
        string[][] s = shows(run(folder(), "show;wait 0.02;show;wait 3;show;wait 4;show"));
        Assert.Contains("ad banner shown", s[0]);
        Assert.Contains("gameNameText \"Racing Game\"", s[1]);
        Assert.Contains("loadingPercentageText \"0%\"", s[1]);
        Assert.Contains("totalCashText \"$0\"", s[1]);
        Assert.Contains("menuBackGroundSound", s[2]);
        Assert.Contains("loadingPercentageText \"45%\"", s[3]);
        Assert.DoesNotContain("mainMenuScreen", s[3]);
        Assert.Equal(new[] { "ad interstitial shown", "ad banner hidden", "ad native shown", "ad video shown" }, s[3].Where(l => l.StartsWith("ad ")));
        Assert.Contains("mainMenuScreen", s[4]);
        Assert.DoesNotContain("loadingScreen", s[4]);
    }

    /// <summary>
    /// After endStory is set, the story is still showing at 2.9 seconds and is gone 0.1 seconds
    /// later, replaced by the garage and vehicle selection. Going back and pressing play again
    /// skips the story. A new run on the same folder skips it as well, so the seen state is saved.
    /// </summary>
    [Fact]
    public void PlayShowsStoryOnceThenGarage()
    {
        string dir = folder();
        string[][] s = shows(run(dir, "wait 7;ScreenManager playButtonButton;show;set ScreenManager.endStory true;wait 2.9;show;wait 0.1;show;ScreenManager vehicleSelectionBackButton;ScreenManager playButtonButton;show"));
        Assert.Contains("vehicleStoryMode", s[1]);
        Assert.DoesNotContain("mainMenuScreen", s[1]);
        Assert.Contains("vehicleStoryMode", s[2]);
        Assert.DoesNotContain("vehicleStoryMode", s[3]);
        Assert.Contains("vehicleGarrage", s[3]);
        Assert.Contains("vehicleSelectionScreen", s[3]);
        Assert.DoesNotContain("vehicleStoryMode", s[4]);
        Assert.Contains("vehicleSelectionScreen", s[4]);

        string[] restarted = shows(run(dir, "wait 7;ScreenManager playButtonButton;show"))[1];
        Assert.DoesNotContain("vehicleStoryMode", restarted);
        Assert.Contains("vehicleSelectionScreen", restarted);
    }

    /// <summary>
    /// Pressing play at time zero, before the loading bar finishes, still works. The camera
    /// animation is logged before 3.02 seconds. Vehicle selection and playerCamera are still hidden
    /// at 4.82 and appear by 5.02, when the CameraAnimation object is gone.
    /// </summary>
    [Fact]
    public void GarageIntroHidesSelectionWhileCameraAnimationPlays()
    {
        string[][] s = shows(run(folder(), "ScreenManager playButtonButton;set ScreenManager.endStory true;wait 3.02;show;wait 1.8;show;wait 0.2;show"));
        Assert.DoesNotContain("vehicleSelectionScreen", s[1]);
        Assert.DoesNotContain("playerCamera", s[1]);
        Assert.Contains("CameraAnimation", s[1]);
        Assert.Contains("animation CameraAnimation", s[0]);
        Assert.DoesNotContain("vehicleSelectionScreen", s[2]);
        Assert.Contains("vehicleSelectionScreen", s[3]);
        Assert.Contains("playerCamera", s[3]);
        Assert.DoesNotContain("CameraAnimation", s[3]);
    }

    /// <summary>
    /// The first run only presses play, so the story counts as seen. The second run's play then
    /// opens vehicle selection directly and logs a native ad, and back returns to the main menu.
    /// </summary>
    [Fact]
    public void BackFromVehicleSelectionShowsMainMenuAndNativeAd()
    {
        string dir = folder();
        run(dir, "ScreenManager playButtonButton");
        string[][] s = shows(run(dir, "wait 7;ScreenManager playButtonButton;show;ScreenManager vehicleSelectionBackButton;show"));
        Assert.Contains("vehicleSelectionScreen", s[1]);
        Assert.Contains("ad native shown", s[1]);
        Assert.Contains("mainMenuScreen", s[2]);
        Assert.DoesNotContain("vehicleSelectionScreen", s[2]);
    }

    /// <summary>
    /// Both toggles start on, and the settings press logs buttonClickSound. After both are turned
    /// off, menu music stops and closing settings logs no click. A second run on the same folder
    /// starts with both off and silent. Turning them on again logs exactly one click before the
    /// last show and brings menu music back.
    /// </summary>
    [Fact]
    public void SoundAndMusicButtonsToggleAndSurviveRestart()
    {
        string dir = folder();
        string[][] s = shows(run(dir, "wait 7;ScreenManager settings;wait 0.02;show;ScreenManager soundOnOFFButton;ScreenManager musicOnOffButton;wait 0.02;show;ScreenManager closeSettingsButton;wait 0.02;show"));
        Assert.Contains("soundButtons0 \"on\"", s[1]);
        Assert.Contains("musicButtons0 \"on\"", s[1]);
        Assert.Contains("menuBackGroundSound", s[1]);
        Assert.Contains("sound buttonClickSound", s[0]);
        Assert.Contains("soundButtons1 \"off\"", s[2]);
        Assert.Contains("musicButtons1 \"off\"", s[2]);
        Assert.DoesNotContain("menuBackGroundSound", s[2]);
        Assert.DoesNotContain("sound buttonClickSound", s[2]);
        Assert.DoesNotContain("settingsMenuScreen", s[3]);

        s = shows(run(dir, "wait 0.02;ScreenManager settings;show;ScreenManager soundOnOFFButton;ScreenManager musicOnOffButton;wait 0.02;show"));
        Assert.Contains("soundButtons1 \"off\"", s[1]);
        Assert.Contains("musicButtons1 \"off\"", s[1]);
        Assert.DoesNotContain("menuBackGroundSound", s[1]);
        Assert.Single(s[1], "sound buttonClickSound");
        Assert.Contains("soundButtons0 \"on\"", s[2]);
        Assert.Contains("menuBackGroundSound", s[2]);
    }

    /// <summary>
    /// Each store link is matched together with its trailing newline, so the logged url line must
    /// end exactly there.
    /// </summary>
    [Fact]
    public void MoreGamesAndRateOpenTheStore()
    {
        string output = run(folder(), "ScreenManager moreGamesButton;ScreenManager buttonRate");
        Assert.Contains("url https://play.google.com/store/apps/developer?id=Example+Studio\n", output);
        Assert.Contains("url https://play.google.com/store/apps/details?id=com.examplestudio.racinggame\n", output);
    }

    /// <summary>
    /// A rewarded video adds $200 to a zero total, and a later run on the same folder still shows
    /// $200.
    /// </summary>
    [Fact]
    public void RewardedVideoPaysTwoHundredAndKeepsIt()
    {
        string dir = folder();
        string[][] s = shows(run(dir, "wait 7;ScreenManager watchVideoButton;wait 0.02;show"));
        Assert.Contains("ad rewardedVideo shown", s[0]);
        Assert.Contains("totalCashText \"$200\"", s[1]);
        Assert.Contains("totalCashText \"$200\"", shows(run(dir, "show"))[1]);
    }

    /// <summary>
    /// With noFill set, no rewarded video is shown. The not-available text replaces the watch
    /// button and is still up 1.9 seconds after the press, but gone at 2.0 seconds, and no cash is
    /// paid.
    /// </summary>
    [Fact]
    public void RewardedVideoNotReadyShowsNotAvailableForTwoSeconds()
    {
        string[][] s = shows(run(folder(), "wait 7;ScreenManager watchVideoButton;wait 1.9;show;wait 0.1;show", noFill: true));
        Assert.DoesNotContain("ad rewardedVideo shown", s[0]);
        Assert.Contains("videoNotAvailableTextGameObject", s[1]);
        Assert.DoesNotContain("watchVideoButtonGameObject", s[1]);
        Assert.Contains("watchVideoButtonGameObject", s[2]);
        Assert.DoesNotContain("videoNotAvailableTextGameObject", s[2]);
        Assert.Contains("totalCashText \"$0\"", s[2]);
    }

    /// <summary>
    /// Escape opens the pre-close window in place of the main menu. quitGameButton closes it,
    /// logging a native ad, and buttonNo closes it again after a second Escape. buttonYes logs
    /// "quit" as the last non-empty line. The script's final show then produces no dump, which
    /// leaves four segments.
    /// </summary>
    [Fact]
    public void QuitWindowTogglesClosesAndQuits()
    {
        string[][] s = shows(run(folder(), "wait 7;key Escape;show;ScreenManager quitGameButton;show;key Escape;ScreenManager buttonNo;show;ScreenManager buttonYes;show"));
        Assert.Contains("windowPreClose", s[1]);
        Assert.DoesNotContain("mainMenuScreen", s[1]);
        Assert.Contains("ad rewardedVideo shown", s[0]);
        Assert.Contains("ad native shown", s[1]);
        Assert.Contains("mainMenuScreen", s[2]);
        Assert.DoesNotContain("windowPreClose", s[2]);
        Assert.Contains("mainMenuScreen", s[3]);
        Assert.DoesNotContain("windowPreClose", s[3]);
        Assert.Equal(4, s.Length);
        Assert.Equal("quit", s[3].Last(l => l != ""));
    }

    /// <summary>
    /// Each of the four flags set in the same frame plays its clip once, and the clips must end the
    /// output in the order the flags were set.
    /// </summary>
    [Fact]
    public void SoundFlagsPlayTheirClipOnceOnTheNextFrame()
    {
        string output = run(folder(), "set ButtonClickSoundScript.buttonClickAudioPlay true;set ButtonClickSoundScript.errorDisplayAduioPlay true;set ButtonClickSoundScript.trapInjectAudioPlay true;set ButtonClickSoundScript.gameWinSoundPlay true;wait 0.1");
        Assert.EndsWith("sound buttonClickSound\nsound errorDisplaySound\nsound trapInjectedSound\nsound gameWinSound\n", output);
    }
}
