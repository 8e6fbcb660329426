/*
 * xUnit tests of the race loop: taps, the tutorial, won and lost races, the boss, the next era,
 * the replay after the last era, the Halloween run, and the sound and effects settings. The local
 * NewGame wraps Play.NewGame and can skip the tutorial. NewGame and Restart both read
 * GameController and EraManager into gc and em after every load, so later checks use the instances
 * the scene now holds. Values meant to last are set before a Restart, so that the checks after it
 * read them back from PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class RaceTests
{
    /// <summary>
    /// These are set by NewGame and Restart, so each test calls one of them before it uses gc or
    /// em.
    /// </summary>
    GameController gc;
    EraManager em;

    void NewGame(bool tutorial = true)
    {
        Play.NewGame();
        if (!tutorial)
        {
            Play.SkipTutorial();
        }
        gc = GameController.Instance;
        em = EraManager.Instance;
    }

    void Restart()
    {
        Play.Restart();
        gc = GameController.Instance;
        em = EraManager.Instance;
    }

    [Fact]
    public void TapCreditsGoldAndMovesTheTrack()
    {
        NewGame();
        // With critChance at 0 every tap is a plain one, so the results are exact: one tap gives 2
        // gold and moves the start 300 units to the left.
        gc.critChance = 0;
        int startX = gc.startSprite.leftAnchor.absolute;
        Play.Do("call GameController.TapMoneyPlayer");
        Assert.True(gc.moveLayersAndroid[0].gameSpeed > gc.moveLayersAndroid[0].basicSpeed);
        Play.Wait(3);
        Assert.Equal("1", Play.Text("TapCounter"));
        Assert.Equal(2, gc.money, 3);
        Assert.Equal(startX - 300, gc.startSprite.leftAnchor.absolute);
        // The finish stays levelDistance ahead of the start, so the two move together.
        Assert.Equal(gc.startSprite.leftAnchor.absolute + gc.levelDistance, gc.finishSprite.leftAnchor.absolute);

        // With critChance at 100 the second tap is a crit. It moves the track 600 more, twice a
        // plain tap, for a total of 900.
        gc.critChance = 100;
        Play.Do("call GameController.TapMoneyPlayer");
        Play.Wait(3);
        Assert.Equal(startX - 900, gc.startSprite.leftAnchor.absolute);
    }

    [Fact]
    public void TapOutOfTheTutorialPushesTheHero()
    {
        NewGame(false);
        Play.Do("call GameController.TapMoneyPlayer");
        Play.Wait(0.1f);
        // Outside the tutorial a tap gives a positive deltaPlayerX, and it is back at 0 within 5
        // seconds.
        Assert.True(gc.hero.deltaPlayerX > 0);
        Play.Wait(5);
        Assert.Equal(0, gc.hero.deltaPlayerX);
    }

    [Fact]
    public void TutorialStopsOnlyTheHerosWheelsBetweenTaps()
    {
        NewGame();
        Play.Do("call GameController.TapMoneyPlayer");
        Play.Wait(0.1f);
        // In the tutorial the hero's wheels turn only just after a tap, while the rival's wheels
        // keep turning; skipping the tutorial makes the hero's wheels turn again.
        Assert.True(WheelTurns(gc.hero));
        Play.Wait(3);
        Assert.False(WheelTurns(gc.hero));
        Assert.True(WheelTurns(gc.enemy));
        Play.SkipTutorial();
        Play.Wait(0.1f);
        Assert.True(WheelTurns(gc.hero));
    }

    /// <summary>
    /// The first wheel's enabled flag is taken as the sign that the wheels are turning.
    /// </summary>
    static bool WheelTurns(CarJumping car)
    {
        return car.GetComponentInChildren<Wheels>().wheels[0].enabled;
    }

    [Fact]
    public void TutorialGivesGoldOnTheFifthTapAndEndsForGood()
    {
        NewGame();
        Assert.NotNull(Play.Find("TutorialPanel"));
        gc.critChance = 0;
        for (int i = 0; i < 5; i++)
        {
            Play.Do("call GameController.TapMoneyPlayer");
        }
        // Five plain taps give 5 × 2 = 10 gold, plus the tutorial's 64, for 74 in all.
        Assert.Equal(64 + 5 * 2, gc.money);
        Play.SkipTutorial();
        // After SkipTutorial and a reload, the tutorial stays over and its panel is gone.
        Restart();
        Assert.False(gc.isTutorial);
        Assert.Null(Play.Find("TutorialPanel"));
    }

    [Fact]
    public void WonRaceGivesALevelAndTheRivalsCard()
    {
        NewGame(false);
        // A new game races the rival W1Enemy1. Winning gives level 1, saves the rival's card as
        // Card2 and brings W1Enemy2, placed level with the hero.
        Assert.Equal("W1Enemy1(Clone)", Play.Car(gc.enemy));
        Play.Wait(5);
        Assert.True(Play.Find("HeroFace").transform.localPosition.x > -200);
        Play.WaitFor(() => em.currentLevel == 1, 10);
        Assert.Equal(1, PlayerPrefs.GetInt("currentLevel"));
        Assert.Equal(1, PlayerPrefs.GetFloat("AchieveRacesWon"));
        Assert.True(PlayerPrefs.HasKey("Card2"));
        Assert.NotNull(Play.Find("CardWonPopup"));
        Assert.Equal("W1Enemy2(Clone)", Play.Car(gc.enemy));
        Assert.Equal(gc.hero.transform.localPosition.x, gc.enemy.transform.localPosition.x);
        Play.Wait(0.3f);
        // 0.3 seconds after the win, the era arrow stands at 0.1.
        Assert.Equal(0.1f, Play.Field<UI2DSprite>(UIController.Instance, "eraArrow").fillAmount, 3);
    }

    [Fact]
    public void RivalFirstResetsTheRaceWithoutALevel()
    {
        NewGame(false);
        // At tempSpeed 200 the rival is first within 3 seconds. No level is given, and the rival
        // stands before the finish again.
        gc.tempSpeed = 200;
        Play.Wait(3);
        Assert.Equal(0, em.currentLevel);
        Assert.True(gc.enemy.transform.position.x < gc.finish.transform.position.x);
    }

    [Fact]
    public void LostBossWaitsForTheBossButton()
    {
        Play.NewGame();
        // A saved level of 10 with the tutorial off makes the reload start a boss race over 2 ×
        // 5010 = 10020 units.
        PlayerPrefs.SetInt("Tutorial", 0);
        PlayerPrefs.SetInt("currentLevel", 10);
        Restart();
        MoveFinish race = gc.finish.GetComponent<MoveFinish>();
        Assert.Equal(2 * 5010, gc.levelDistance);
        Assert.Equal("W1Boss(Clone)", Play.Car(gc.enemy));
        Assert.NotNull(Play.Find("TutorialBossPanel"));

        // Losing to the boss saves BossFailed as 1, shows BossRace and brings the distance back to
        // 5010.
        gc.tempSpeed = 200;
        Play.Wait(3);
        Assert.True(race.isBossFailed);
        Assert.Equal(1, PlayerPrefs.GetInt("BossFailed"));
        Assert.NotNull(Play.Find("BossRace"));
        Assert.Equal(5010, gc.levelDistance);

        // Even after 13 seconds of plain racing at tempSpeed 10, the level stays at 10 while the
        // boss is still to be beaten.
        gc.tempSpeed = 10;
        Play.Wait(13);
        Assert.Equal(10, em.currentLevel);

        // RaceBoss first offers BossLeave. Leaving keeps 5010, and a second RaceBoss sets the boss
        // distance of 10020 again.
        Play.Do("call MoveFinish.RaceBoss");
        Assert.NotNull(Play.Find("BossLeave"));
        Play.Do("call MoveFinish.LeaveBoss");
        Assert.Equal(5010, gc.levelDistance);
        Play.Do("call MoveFinish.RaceBoss");
        Assert.Equal(2 * 5010, gc.levelDistance);
        // The boss win must come within 25 seconds (1500 frames). It gives level 11, clears
        // isBossFailed and BossButton, and counts one boss won.
        Play.WaitFor(() => em.currentLevel == 11, 25);
        Assert.False(race.isBossFailed);
        Assert.Null(Play.Find("BossButton"));
        Assert.Equal(1, PlayerPrefs.GetFloat("AchieveBossesWon"));
    }

    [Fact]
    public void FullEraBringsTheNextEra()
    {
        NewGame(false);
        // An era status of 0.999 must complete the era within 13 seconds. This brings the era 2
        // hero and location, Card6 and the Common1 shop row.
        em.eraStatus = 0.999f;
        Play.WaitFor(() => em.eraNum == 1, 13);
        Assert.NotNull(Play.Find("NewEraPopup(Clone)"));
        Assert.Contains("[sound] NewEra", Play.Log());
        Assert.Contains("Analytics: EraComplete_1_0", Play.Log());
        Assert.Equal("W2Hero(Clone)", Play.Car(gc.hero));
        Assert.Equal("Location2_1", em.layer1.sprite2D.name);
        Assert.True(PlayerPrefs.HasKey("Card6"));
        Assert.NotNull(Play.Find("Common1"));

        // PreviousEra takes the game back to era 0.
        Play.Do("call EraManager.PreviousEra");
        Assert.Equal(0, em.eraNum);
    }

    [Fact]
    public void LastEraWrapsToAReplay()
    {
        Play.NewGame();
        PlayerPrefs.SetInt("Tutorial", 0);
        // A saved level of 14299 loads as era 19.
        PlayerPrefs.SetInt("currentLevel", 14299);
        Restart();
        Assert.Equal(19, em.eraNum);
        // With tempSpeed at 0 and the boss raced, the era status just under 1 completes the last
        // era within 100 seconds (6000 frames). The game wraps to era 0 with replays at 2.
        gc.tempSpeed = 0;
        Play.Do("call MoveFinish.RaceBoss");
        em.eraStatus = 0.9999f;
        Play.WaitFor(() => em.currentLevel == 14300, 100);
        Assert.Equal(0, em.eraNum);
        Assert.Equal(2, em.replays);
        Assert.NotNull(Play.Find("CardsTab"));
        // After 3.1 seconds the hero choice is open and canChoose is set.
        Play.Wait(3.1f);
        Assert.NotNull(Play.Find("ChoicePanel"));
        Assert.True(CardManager.Instance.canChoose);
    }

    [Fact]
    public void HalloweenRunEndsAndWaitsItsCooldown()
    {
        NewGame(false);
        // ApplyBonusLevel starts the Halloween run, which has its own hero and its own location
        // atlas.
        Play.Do("call EraManager.ApplyBonusLevel");
        Assert.True(gc.isHallow);
        Assert.Equal("HallowHero(Clone)", Play.Car(gc.hero));
        Assert.Equal("HallowLocation", em.locationSprites[0].atlas.name);

        // Setting currentLevelHallow to 54 lets the run end within 25 seconds, after which the
        // normal hero returns.
        em.currentLevelHallow = 54;
        Play.WaitFor(() => !gc.isHallow, 25);
        Assert.Contains("Analytics: HalloweenComplete", Play.Log());
        Assert.Equal("W1Hero(Clone)", Play.Car(gc.hero));
        Play.Wait(0.1f);
        Assert.Null(Play.Find("HallowButton"));
        // Once the run is over its button is hidden, and the cooldown label reads a time that
        // starts with 2.
        Assert.StartsWith("2", Play.Text("HallowTime"));

        Restart();
        Play.Wait(0.1f);
        Assert.Null(Play.Find("HallowButton"));
        // Setting endTime to the current globalTime ends the cooldown, and the button shows again
        // after the next frames.
        Play.SetField(em.hallow, "endTime", gc.globalTime);
        Play.Wait(0.1f);
        Assert.NotNull(Play.Find("HallowButton"));
    }

    [Fact]
    public void MusicOffMutesSoundsForGood()
    {
        NewGame();
        Play.Do("call GameController.TapMoneyPlayer");
        // Play.Count counts matches in the console log, and Restart starts a new log. A count of 0
        // after the reload therefore shows that the mute came back from the save.
        Assert.Equal(1, Play.Count("[sound] Tap"));
        Play.Do("call SettingsManager.ToggleMusicOff");
        Play.Do("call GameController.TapMoneyPlayer");
        Assert.Equal(1, Play.Count("[sound] Tap"));
        Restart();
        Play.Do("call GameController.TapMoneyPlayer");
        Assert.Equal(0, Play.Count("[sound] Tap"));
    }

    [Fact]
    public void EffectsOffKeepsTheTapGoldButNotItsSpriteAndCoin()
    {
        NewGame();
        // The setting is toggled before Restart, so the checks below read it back from the save.
        Play.Do("call SettingsManager.ToggleEffectsOff");
        Restart();
        CoinTweener coins = Play.Find("Coins").GetComponent<CoinTweener>();
        gc.critChance = 0;
        Play.Do("call GameController.TapMoneyPlayer");
        Assert.Equal(2, gc.money, 3);
        // With effects off the +2 gold label still shows, but there is no TapEffect and no coin is
        // flying.
        Assert.Equal("+2", Play.Text("TapGold(Clone)"));
        Assert.Null(Play.Find("TapEffect(Clone)"));
        Assert.Empty(coins.activeCoins);

        // Turning effects back on brings back both the effect and one flying coin for the next
        // tap.
        Play.Do("call SettingsManager.ToggleEffectsOn");
        Play.Do("call GameController.TapMoneyPlayer");
        Assert.NotNull(Play.Find("TapEffect(Clone)"));
        Assert.Single(coins.activeCoins);
    }

    [Fact]
    public void TabsSwitchAndCoinsComeBackToThePool()
    {
        NewGame();
        Play.Do("call UIController.ShowTab 2");
        Assert.NotNull(Play.Find("AchievementsTab"));
        Assert.Null(Play.Find("ShopTab"));

        CoinTweener coins = Play.Find("Coins").GetComponent<CoinTweener>();
        Play.Do("call GameController.TapMoneyPlayer");
        Assert.Single(coins.activeCoins);
        // Within a second the coin's flight ends and it goes back to the pool, which then holds 5
        // inactive coins.
        Play.Wait(1);
        Assert.Empty(coins.activeCoins);
        Assert.Equal(5, coins.inactiveCoins.Count);
    }
}
