/*
 * xUnit tests of the shop: gold and crystal upgrades, the rows that era progress unlocks, timed
 * boosts, the ad flow and the ad rewards, and rewards given as currency. Each test starts from
 * Play.NewGame and gives itself money or crystals through command lines, then checks the upgrade
 * levels, the amounts, the label texts and the saved keys. The era cheats move the game forward or
 * back so that the later shop sections open. Long Play.Wait calls let the timers for boosts, ads
 * and bonuses run out inside the test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
    GameController gc;

    void NewGame()
    {
        Play.NewGame();
        gc = GameController.Instance;
    }

    [Fact]
    public void BuyingWithGoldRaisesLevelAndPrice()
    {
        NewGame();
        // Out of 100 gold, TapUpgrade costs 10. It reaches level 1, leaves 90, shows the next
        // price of 11 and saves the level as UpgradeTapUpgrade.
        Play.Do("call GameController.AddMoney 100");
        Play.Do("click TapUpgrade");
        Assert.Equal(1, gc.upgrades[0].level);
        Assert.Equal(90, gc.money, 3);
        Assert.Equal("11", Play.Text("TapUpgradePrice"));
        Assert.Equal(1, PlayerPrefs.GetInt("UpgradeTapUpgrade"));

        float speed = gc.playerBoost;
        // Car1 costs 50, leaving 40, and it raises playerBoost.
        Play.Do("click Car1");
        Assert.Equal(40, gc.money, 3);
        Assert.True(gc.playerBoost > speed);
        Play.Wait(1.1f);
        Assert.Equal("50.00 K", Play.Text("Mps"));

        // With 40 gold the next Car1 is out of reach. Its button is gray, and a click changes
        // neither the level nor the gold.
        Assert.Equal(Color.gray, Play.Field<UIWidget>(gc.carUpgrades[0], "buyButton").color);
        Play.Do("click Car1");
        Assert.Equal(1, gc.carUpgrades[0].level);
        Assert.Equal(40, gc.money, 3);

        // The car level survives the reload.
        Play.Restart();
        Assert.Equal(1, GameController.Instance.carUpgrades[0].level);
    }

    [Fact]
    public void PremiumRowsCostCrystals()
    {
        NewGame();
        // PremiumSpeed costs all 5 crystals and sets speed2 to 3. With 0 crystals left,
        // PremiumCrit stays at level 0 and its button turns gray.
        Play.Do("call GameController.AddCrystals 5");
        Play.Do("click PremiumSpeed");
        Assert.Equal(0, gc.crystals);
        Assert.Equal(3, gc.speed2);
        Play.Do("click PremiumCrit");
        Assert.Equal(0, gc.premiumUpgrades[1].level);
        Assert.Equal(Color.gray, Play.Field<UIWidget>(gc.premiumUpgrades[1], "buyButton").color);
    }

    [Fact]
    public void ShopSectionsOpenWithProgressAndCheatsSetRows()
    {
        NewGame();
        Assert.Null(Play.Find("BoosterTitle"));
        Assert.Null(Play.Find("Common1"));
        // Two CheatNext calls reach era 2 and set the tap upgrade and the first common upgrade to
        // level 20, ten per era, while the pet stays at 0.
        Play.Do("call EraManager.CheatNext");
        Play.Do("call EraManager.CheatNext");
        Assert.Equal(2, EraManager.Instance.eraNum);
        Assert.Equal(20, gc.upgrades[0].level);
        Assert.Equal(20, gc.commonUpgrades[0].level);
        Assert.Equal(0, gc.petUpgrades[0].level);
        // At era 2 only the first booster, the first two common rows, the first pet and Widget1
        // are shown.
        Assert.NotNull(Play.Find("BoosterTitle"));
        Assert.NotNull(Play.Find("SpeedBoost"));
        Assert.Null(Play.Find("CritBoost"));
        Assert.NotNull(Play.Find("Common2"));
        Assert.Null(Play.Find("Common3"));
        Assert.NotNull(Play.Find("Pet1"));
        Assert.Null(Play.Find("Pet2"));
        Assert.NotNull(Play.Find("Widget1"));

        // CheatPrev goes back to era 1, with the tap upgrade at level 10 and the current level at
        // 55.
        Play.Do("call EraManager.CheatPrev");
        Assert.Equal(1, EraManager.Instance.eraNum);
        Assert.Equal(10, gc.upgrades[0].level);
        Assert.Equal(55, EraManager.Instance.currentLevel);
    }

    [Fact]
    public void TimedBoostRunsOutAndIsTakenBack()
    {
        NewGame();
        Play.Do("call EraManager.CheatNext");
        Play.Do("call EraManager.CheatNext");
        Play.Do("call GameController.AddMoney 1000");
        float speed = gc.playerBoost;
        // SpeedBoost sets speed1 to 2, which doubles playerBoost. After 0.1 seconds its timer
        // reads 00:59.
        Play.Do("click SpeedBoost");
        Play.Wait(0.1f);
        Assert.Equal(2, gc.speed1);
        Assert.Equal(2 * speed, gc.playerBoost, 3);
        Assert.Equal("00:59", Play.Text("SpeedBoostTime"));
        Assert.Equal(1, PlayerPrefs.GetFloat("AchievePowerUps"));
        Play.Do("call UIController.ShowTab 3");
        // After 60 seconds the boost has run out, and speed1 and playerBoost are back to their
        // earlier values.
        Play.Wait(60);
        Assert.Equal(1, gc.speed1);
        Assert.Equal(speed, gc.playerBoost, 3);
    }

    [Fact]
    public void AdMobShowsBannersInterstitialsAndVideos()
    {
        NewGame();
        Assert.Contains("[ads] banner requested max_ad_content_rating=G", Play.Log());
        Play.Do("call EraManager.CheatNext");
        Play.Do("call EraManager.CheatNext");
        // No interstitial shows at era 2. The third CheatNext brings the first one within 2.1
        // seconds.
        Play.Wait(2.1f);
        Assert.Equal(0, Play.Count("[ads] interstitial shown"));
        Play.Do("call EraManager.CheatNext");
        Play.Wait(2.1f);
        Assert.Equal(1, Play.Count("[ads] interstitial shown"));
        // After 60 more seconds, opening the shop brings a second interstitial.
        Play.Wait(60);
        Play.Do("click ShopButton");
        Play.Wait(0.6f);
        Assert.Equal(2, Play.Count("[ads] interstitial shown"));

        Play.Do("call AdMob.ShowVideoBanner");
        Assert.True(gc.recentAds);

        // The rating is changed by reflection. Reloading the banner then shows T in the request
        // line.
        Play.SetField(AdMob.Instance, "adsContentRating", AdsRating.T);
        Play.Do("call AdMob.ReloadNormalBanner");
        Assert.Contains("max_ad_content_rating=T", Play.Log());
        Play.Do("call AdMob.DisableAds");
        Play.Wait(0.1f);
        Assert.Contains("[ads] banner destroyed", Play.Log());
    }

    [Fact]
    public void AdMenuOffersGiveTheirRewards()
    {
        Play.NewGame();
        PlayerPrefs.SetInt("currentLevel", 30);
        Play.Restart();
        gc = GameController.Instance;
        // At a saved level of 30 the DeLorian shows within 181 seconds, and it shows again within
        // 180 seconds after being hidden.
        Play.Wait(181);
        Assert.NotNull(Play.Find("DeLorian"));
        Play.Do("hide DeLorian");
        Play.Wait(180);
        Assert.NotNull(Play.Find("DeLorian"));
        Play.Do("call AdsManager.OpenAdvPopup true");

        // The chest adds 500 × moneySmallMultiplier × globalPassiveBoost to the current gold; with
        // both factors at 1 that is 500 more.
        float chest = gc.moneySmallMultiplier * gc.globalPassiveBoost * 500 + gc.money;
        Play.Do("click AdsChest");
        Assert.Equal(chest, gc.money, 1);
        Assert.Equal(1, PlayerPrefs.GetFloat("AchieveChestsOpened"));

        Play.Do("click FiveCrystals");
        Assert.Equal(5, gc.crystals);

        float money = gc.money;
        gc.critChance = 0;
        // DoubleMoney shows X2.00. A plain tap then gives 2 × 2 × globalPassiveBoost, twice the
        // base tap of 2 gold.
        Play.Do("click DoubleMoney");
        Assert.Equal("X2.00", Play.Text("Bonus"));
        Play.Do("call GameController.TapMoneyPlayer");
        Assert.Equal(2 * 2 * gc.globalPassiveBoost, gc.money - money, 1);
        Play.Do("hide AdMenu(Clone)");
        Play.Wait(100);
        // The bonus taken again after 100 seconds still reads X2.00 after 495 seconds and X1.00
        // after 505, so it runs out between the two.
        Play.Do("call AdsManager.OpenAdvPopup false");
        Play.Do("click DoubleMoney");
        Play.Do("hide AdMenu(Clone)");
        Play.Wait(495);
        Assert.Equal("X2.00", Play.Text("Bonus"));
        Play.Wait(10);
        Assert.Equal("X1.00", Play.Text("Bonus"));
    }

    [Fact]
    public void RewardsAndOfflineMoneyAddGold()
    {
        NewGame();
        // 10 offline units give 2 × globalPassiveBoost × 10 gold, which is 20 when the boost is 1.
        Play.Do("call GameController.AddOfflineMoney 10");
        Assert.Equal(2 * gc.globalPassiveBoost * 10, gc.money, 3);
        Play.Do("call RewardManager.AddCurrency money 1500");
        // 2.7 crystals count as 2. With a boost of 1 the gold is 20 + 1500 = 1520, shown as 1.52
        // K, and the log holds four Prize sounds in all.
        Play.Do("call RewardManager.AddCurrency crystals 2.7");
        Play.Do("call RewardManager.AddCurrency milk 9");
        Assert.Equal(2, gc.crystals);
        Assert.Equal("1.52 K", Play.Text("Money"));
        Assert.Equal(4, Play.Count("[sound] Prize"));
    }
}
