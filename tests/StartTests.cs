/*
 * Starts a new game, waits one step, then asserts every listed manager's Instance converts to
 * true.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void SceneLoadsWithEveryManager()
    {
        Play.NewGame();
        Play.Wait(1);
        // The && chain stops at the first false Instance, so a failed assertion does not name
        // which manager was missing.
        Assert.True(GameController.Instance && EraManager.Instance && UIController.Instance && CardManager.Instance);
        Assert.True(AchieveManager.Instance && StatisticsManager.Instance && SettingsManager.Instance && RewardManager.Instance);
        Assert.True(AdMob.Instance && AdsManager.Instance && UpgradeManager.Instance && SoundPlayer.Instance && Analytics.Instance);
    }
}
