/*
 * Drives the gameplay scene through scripted runs: each test builds a command script, runs it
 * against a data folder from folder(), and splits the output with shows. The assertions rely on
 * s[0] holding everything logged before the first show, and on each later entry holding one show's
 * dump plus the event lines logged until the next show. Most scripts begin with levelOneStarted.
 * Tests that reuse one folder across two runs check that unlocks, cash and prompt state carry over
 * to a new run.
 */
using System.Linq;
using Xunit;
using static Example;

/// <summary>
/// The gameplay scene's jobs (shared/jobs.md 10-20), entered with `load 1` from the menu.
/// </summary>
public class GameplayJobs
{
    /// <summary>
    /// The lock check goes through LevelButton1 first. Pressing that locked level logs
    /// errorDisplaySound as the only sound line in its segment and leaves the selection screen up
    /// in s[2]. Only LevelButton0 switches to gameplay, in s[3]. The rewards on buttons 0 and 4,
    /// $100 and $500, match 100 times the shown level number.
    /// </summary>
    [Fact]
    public void LevelButtonsShowLocksAndStartOnlyUnlockedLevel()
    {
        string output = run(folder(), "load 1;wait 0.02;show;LevelButton1 loadLevel;wait 0.02;show;LevelButton0 loadLevel;wait 0.04;show");
        string[][] s = shows(output);
        Assert.Contains("LevelButton0\n    levelText \"LEVEL  1\"\n    rewardText \"Reward: $100\"\n    unlockIcon\n", output);
        Assert.Contains("LevelButton4\n    levelText \"LEVEL  5\"\n    rewardText \"Reward: $500\"\n    lockIcon\n", output);
        Assert.Equal(new[] { "sound errorDisplaySound" }, s[1].Where(l => l.StartsWith("sound ")));
        Assert.Contains("levelSelectionScreen", s[2]);
        Assert.DoesNotContain("levelSelectionScreen", s[3]);
        Assert.Contains("vehicleControlsPanel", s[3]);
        Assert.Contains("Levels0", s[3]);
        Assert.Contains("levelText \"Level: 1\"", s[3]);
        Assert.Contains("Car0 at (10, 0, 20)", s[3]);
        // Any line containing "disabled" in the gameplay dump fails the test, so no listed object
        // may be reported disabled right after a level starts.
        Assert.DoesNotContain(s[3], l => l.Contains("disabled"));
        Assert.Contains("gamePlaybackGroundSound", s[3]);
        Assert.DoesNotContain("menuBackGroundSound", s[3]);
    }

    /// <summary>
    /// Completing level 1 is checked over two runs on one folder. The first run sees the $100
    /// reward paid and the car and car camera GUI removed. The second run must show LevelButton1
    /// unlocked and read the $100 total back.
    /// </summary>
    [Fact]
    public void LevelCompletedPaysUnlocksAndSaves()
    {
        string dir = folder();
        string[][] s = shows(run(dir, levelOneStarted + "set LevelManager.isLevelCompleted true;wait 0.02;show"));
        Assert.Contains("ad interstitial shown", s[0]);
        Assert.Contains("levelRewardText \"You Earned: $100\"", s[1]);
        Assert.Contains("totalCashText \"$100\"", s[1]);
        Assert.DoesNotContain("Car0", s[1]);
        Assert.DoesNotContain("carCameraGui", s[1]);
        // The map camera stays in the dump, but with CarMirrorCamera disabled and at the position
        // it held above the car's start (10, 0, 20).
        Assert.Contains("mirrorCameraScript size 5.5 (CarMirrorCamera disabled) at (10, 5, 20)", s[1]);

        string output = run(dir, "load 1;show");
        Assert.Contains("LevelButton1\n    levelText \"LEVEL  2\"\n    rewardText \"Reward: $200\"\n    unlockIcon\n", output);
        Assert.Contains("totalCashText \"$100\"", shows(output)[1]);
    }

    /// <summary>
    /// A failure removes the car the same way a completion does, but leaves the total at $0.
    /// </summary>
    [Fact]
    public void LevelFailedRemovesCarWithoutPay()
    {
        string[][] s = shows(run(folder(), levelOneStarted + "set LevelManager.isLevelFailed true;wait 0.02;show"));
        Assert.Contains("levelFailedScreen", s[1]);
        Assert.DoesNotContain("Car0", s[1]);
        Assert.Contains("totalCashText \"$0\"", s[1]);
    }

    /// <summary>
    /// Fails three games, with shows after the second and third, so s[1] is taken after game two
    /// and s[2] after game three. The rate prompt tests depend on this count.
    /// </summary>
    const string threeGames = "load 1;set LevelManager.isLevelFailed true;wait 0.02;set LevelManager.isLevelFailed true;wait 0.02;show;set LevelManager.isLevelFailed true;wait 0.02;show;";

    /// <summary>
    /// After the third game the window asks the like question (s[2]), and likeGameYes swaps it for
    /// the rate question (s[3]). rateGameFun opens the store page, logged in s[3] because it
    /// follows that show, and closes the window (s[4]). A later completed level does not reopen it
    /// (s[5]).
    /// </summary>
    [Fact]
    public void RatePromptAsksLikeThenRate()
    {
        string[][] s = shows(run(folder(), threeGames + "LevelManager likeGameYes;show;LevelManager rateGameFun;show;set LevelManager.isLevelCompleted true;wait 0.02;show"));
        Assert.Contains("likeGame", s[2]);
        Assert.DoesNotContain("rateGame", s[2]);
        Assert.Contains("rateGame", s[3]);
        Assert.DoesNotContain("likeGame", s[3]);
        Assert.Contains("url https://play.google.com/store/apps/details?id=com.examplestudio.racinggame", s[3]);
        Assert.DoesNotContain("windowRateMeScreen", s[4]);
        Assert.DoesNotContain("windowRateMeScreen", s[5]);
    }

    /// <summary>
    /// The window is absent after game two and present after game three, and likeGameNo closes it.
    /// A second run on the same folder then fails once, which is the fourth game overall, and still
    /// shows no window.
    /// </summary>
    [Fact]
    public void RatePromptWaitsForTheThirdGameAndStopsOnceDeclined()
    {
        string dir = folder();
        string[][] s = shows(run(dir, threeGames + "LevelManager likeGameNo;show"));
        Assert.DoesNotContain("windowRateMeScreen", s[1]);
        Assert.Contains("windowRateMeScreen", s[2]);
        Assert.DoesNotContain("windowRateMeScreen", s[3]);
        Assert.DoesNotContain("windowRateMeScreen", shows(run(dir, "load 1;set LevelManager.isLevelFailed true;wait 0.02;show"))[1]);
    }

    /// <summary>
    /// Pausing during a replay's loading bar freezes it. The dump's first line reads "0", and the
    /// bar shows 22% both right after pausing and three waited seconds later, so loading advances
    /// only while time runs. resumeGame sets that line back to "1" and hides the pause screen.
    /// </summary>
    [Fact]
    public void PauseStopsTimeUntilResumed()
    {
        string[][] s = shows(run(folder(), levelOneStarted + "LevelManager replayLevel;wait 1;LevelManager pauseGameButton;show;wait 3;show;LevelManager resumeGame;show"));
        Assert.Equal("0", s[1][0]);
        Assert.Contains("pauseScreen", s[1]);
        Assert.Contains("ad video shown", s[0]);
        Assert.Contains("ad interstitial shown", s[0]);
        Assert.Contains("loadingPercentageText \"22%\"", s[1]);
        Assert.Contains("loadingPercentageText \"22%\"", s[2]);
        Assert.Equal("1", s[3][0]);
        Assert.DoesNotContain("pauseScreen", s[3]);
    }

    /// <summary>
    /// About 0.1 seconds after replayLevel, the loading screen is up, the car is gone and the gear
    /// controls read "not forward drive". By 4.3 seconds the same level is back with its car at the
    /// start. nextLevelButton then loads Levels1, labelled "Level: 2", and Assert.Single checks
    /// that exactly one Car0 line remains.
    /// </summary>
    [Fact]
    public void ReplayAndNextLevelReloadThroughLoadingBar()
    {
        string[][] s = shows(run(folder(), levelOneStarted + "LevelManager replayLevel;wait 0.1;show;wait 4.2;show;LevelManager nextLevelButton;wait 4.3;show"));
        Assert.Contains("loadingScreen", s[1]);
        Assert.Contains("gearControls1 \"not forward drive\"", s[1]);
        Assert.DoesNotContain("Car0", s[1]);
        Assert.Contains("Car0 at (10, 0, 20)", s[2]);
        Assert.Contains("levelText \"Level: 1\"", s[2]);
        Assert.DoesNotContain("loadingScreen", s[2]);
        Assert.Contains("levelText \"Level: 2\"", s[3]);
        Assert.Contains("Levels1", s[3]);
        Assert.DoesNotContain("Levels0", s[3]);
        Assert.Single(s[3], "Car0 at (10, 0, 20)");
    }

    /// <summary>
    /// level_Id counts from zero here: 4 displays as "Level: 5" and selects Levels4. Pressing next
    /// on that last level reloads the same level instead of moving past it.
    /// </summary>
    [Fact]
    public void NextLevelOnTheLastLevelReplaysIt()
    {
        string[][] s = shows(run(folder(), levelOneStarted + "set LevelManager.level_Id 4;LevelManager nextLevelButton;wait 4.2;show"));
        Assert.Contains("levelText \"Level: 5\"", s[1]);
        Assert.Contains("Levels4", s[1]);
        Assert.Contains("Car0 at (10, 0, 20)", s[1]);
    }

    /// <summary>
    /// Each changeControls call swaps between controlsType1, which is active at start, and
    /// controlsType0. The third show confirms that a second call swaps back rather than moving on
    /// to a further set.
    /// </summary>
    [Fact]
    public void ChangeControlsSwapsControlSets()
    {
        string[][] s = shows(run(folder(), levelOneStarted + "show;LevelManager changeControls;show;LevelManager changeControls;show"));
        Assert.Contains("controlsType1", s[1]);
        Assert.DoesNotContain("controlsType0", s[1]);
        Assert.Contains("controlsType0", s[2]);
        Assert.DoesNotContain("controlsType1", s[2]);
        Assert.Contains("controlsType1", s[3]);
    }

    /// <summary>
    /// The map camera tracks the car's x and z and sits 5 units above it: a car at (10, 0, 20)
    /// gives (10, 5, 20), and after a move to (1, 2, 3) the camera is at (1, 7, 3). Three zoom-ins
    /// take the size from 5.5 to 3.5, and six zoom-outs end at 8.5, the sizes this test pins as its
    /// bounds.
    /// </summary>
    [Fact]
    public void MapCameraFollowsCarAndZoomsWithinBounds()
    {
        string[][] s = shows(run(folder(), levelOneStarted + "show;move Car0 1 2 3;wait 0.02;mirrorCameraScript zoomIn;mirrorCameraScript zoomIn;mirrorCameraScript zoomIn;show;" + string.Concat(Enumerable.Repeat("mirrorCameraScript zoomOut;", 6)) + "show"));
        Assert.Contains("carCameraGui", s[1]);
        Assert.Contains("mirrorCameraScript size 5.5 at (10, 5, 20)", s[1]);
        Assert.Contains("mirrorCameraScript size 3.5 at (1, 7, 3)", s[2]);
        Assert.Contains("mirrorCameraScript size 8.5 at (1, 7, 3)", s[3]);
    }

    /// <summary>
    /// For a car moved to (1, 2, 3), the main camera is expected at (1, 5, -3), which is the car
    /// position plus (0, 3, -6).
    /// </summary>
    [Fact]
    public void MainCameraFollowsCar()
    {
        string[][] s = shows(run(folder(), levelOneStarted + "move Car0 1 2 3;wait 0.02;show"));
        Assert.Contains("carMainCamera at (1, 5, -3)", s[1]);
    }

    /// <summary>
    /// Two play requests in a row must log the barrier animation only once across the whole output.
    /// </summary>
    [Fact]
    public void BarrierAnimationPlaysOnce()
    {
        string output = run(folder(), levelOneStarted + "BarrierAnimation playAnimation;BarrierAnimation playAnimation;wait 1");
        Assert.Single(output.Split('\n'), "animation BarrierAnimation");
    }

    /// <summary>
    /// Returning to the menu after a win must leave a single GameManager line, replace gameplay
    /// music with menu music, and keep the earned $100 on the menu.
    /// </summary>
    [Fact]
    public void MainMenuReturnsWithMenuMusicAndOneGameManager()
    {
        string[][] s = shows(run(folder(), levelOneStarted + "set LevelManager.isLevelCompleted true;wait 0.02;LevelManager main_Menu;wait 0.02;show"));
        Assert.Single(s[1], "GameManager");
        Assert.Contains("loadingScreen", s[1]);
        Assert.Contains("menuBackGroundSound", s[1]);
        Assert.DoesNotContain("gamePlaybackGroundSound", s[1]);
        Assert.Contains("totalCashText \"$100\"", s[1]);
    }
}
