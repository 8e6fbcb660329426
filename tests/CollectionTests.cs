/*
 * xUnit tests of the card collection, the card info popup, the era replay, achievements,
 * statistics and the roulette. Each test starts from Play.NewGame, which clears PlayerPrefs and
 * loads the scene. The tests drive the game through Play.Do command lines, Play.Wait frame time
 * and direct writes to manager fields, then read state back from the singletons, from PlayerPrefs
 * and from labels found by name. Play.Restart reloads the scene but keeps PlayerPrefs, so every
 * check made after it shows what survives in saved values. Play swaps Console output and shares
 * static state, so the assembly turns off test parallelization.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CollectionTests
{
    [Fact]
    public void FirstUnlockAddsTheCardBonusOnce()
    {
        Play.NewGame();
        CardManager cards = CardManager.Instance;
        // The lambda relies on the implicit bool conversion of Object. Only cards that exist and
        // are not destroyed are counted, and 110 of them must be.
        Assert.Equal(110, cards.cards.Count(c => c));
        Assert.Equal("Card1", cards.cards[0].GetComponent<UI2DSprite>().sprite2D.name);
        // In a new game only the first card has a picture; a card that has not been unlocked has
        // no sprite at all.
        Assert.Null(cards.cards[1].GetComponent<UI2DSprite>().sprite2D);

        float speed = GameController.Instance.playerBoost;
        // The second unlock of the same index must change nothing. The bonus stays 5 and the boost
        // rises by 5% only once: a boost of 2.00 becomes 2.10, not 2.205. The check compares to 3
        // decimals.
        cards.UnlockByIndex(1);
        cards.UnlockByIndex(1);
        Assert.Equal(5, cards.bonuses[1]);
        Assert.Equal(5, PlayerPrefs.GetInt("CardBonus1"));
        Assert.Equal(speed * 1.05f, GameController.Instance.playerBoost, 3);

        // After the reload, the bonus and the Card2 picture can only come from saved values,
        // because the scene's objects are new.
        Play.Restart();
        Assert.Equal(5, CardManager.Instance.bonuses[1]);
        Assert.Equal("Card2", CardManager.Instance.cards[1].GetComponent<UI2DSprite>().sprite2D.name);
    }

    [Fact]
    public void CardInfoShowsThePictureOnlyWhenUnlocked()
    {
        Play.NewGame();
        // Tab 4 holds the cards. Index 7 is not unlocked in a new game, so its popup shows the
        // EmptyCard picture with its bonus text.
        Play.Do("call UIController.ShowTab 4");
        CardManager.Instance.cards[7].SendMessage("OnClick");
        // These short waits let the frame loop create or remove the popup before the check.
        Play.Wait(0.1f);
        Assert.Equal("EmptyCard", Play.Find("CardPicture").GetComponent<UI2DSprite>().sprite2D.name);
        Assert.Equal("Crit +1%", Play.Text("CardBonus"));
        Play.Do("click CardInfoPopup(Clone)");
        Play.Wait(0.1f);
        Assert.Null(Play.Find("CardInfoPopup(Clone)"));

        // Opening the info for index 0 through the command shows its real picture, because that
        // card starts unlocked.
        Play.Do("call CardManager.OpenCardInfo 0 0");
        Assert.Equal("Card1", Play.Find("CardPicture").GetComponent<UI2DSprite>().sprite2D.name);
    }

    [Fact]
    public void ReplayEraCountsACharUpgradeAndTheChosenHeroStays()
    {
        Play.NewGame();
        // These saved values only take effect because Restart reloads the scene from PlayerPrefs.
        PlayerPrefs.SetInt("Tutorial", 0);
        PlayerPrefs.SetInt("currentLevel", 14300);
        Play.Restart();
        // With tempSpeed at 0 no race finishes, and an era status just under 1 lets the next
        // frames complete the era. WaitFor allows 30 seconds, which is up to 1800 frames at 60 per
        // frame-second.
        GameController.Instance.tempSpeed = 0;
        EraManager.Instance.eraStatus = 0.9999f;
        Play.WaitFor(() => EraManager.Instance.eraNum == 1, 30);
        Assert.Equal(1, PlayerPrefs.GetInt("CharUpgradesAvailable1"));
        Assert.Equal("1", CardManager.Instance.cards[0].GetComponentInChildren<UILabel>().text);
        // After 3.1 seconds the choice of hero must be on screen.
        Play.Wait(3.1f);
        Assert.NotNull(Play.Find("ChooseButton"));

        Play.Do("click Choice3");
        // Play.Car reads the name of the car's last child, so the hero now carries the third
        // model, and it still does after Restart.
        Assert.Equal("W3Hero(Clone)", Play.Car(GameController.Instance.hero));
        Assert.Null(Play.Find("ChoicePanel"));
        Assert.Null(Play.Find("ChooseButton"));
        Play.Restart();
        Assert.Equal("W3Hero(Clone)", Play.Car(GameController.Instance.hero));
        Play.Do("call UIController.ShowTab 4");
        Play.Wait(0.1f);
        GameObject[] cards = CardManager.Instance.cards;
        Assert.Equal("1", cards[0].GetComponentInChildren<UILabel>().text);
        // wonAgain holds the indices whose save key Card<n> (numbered from 1) equals 1. Exactly
        // those cards must show replayMark, and at least one must do so.
        int[] wonAgain = Enumerable.Range(0, cards.Length).Where(i => PlayerPrefs.GetInt("Card" + (i + 1), 0) == 1).ToArray();
        int[] marked = Enumerable.Range(0, cards.Length).Where(i => Play.Field<GameObject>(cards[i].GetComponent<Card>(), "replayMark").activeSelf).ToArray();
        Assert.NotEmpty(wonAgain);
        Assert.Equal(wonAgain, marked);
    }

    [Fact]
    public void AchievementsCountTowardsTheirTargets()
    {
        Play.NewGame();
        Play.Do("call UIController.ShowTab 2");
        Assert.Equal("Taps", Play.Text("AchievementTitle"));
        // Twelve achievement entries are live, and the first one shown is Taps.
        Assert.Equal(12, AchieveManager.Instance.achieves.Count(a => a));
        Play.Do("call GameController.TapMoneyPlayer");
        // One tap counts as 1 of the first target, 100. Adding 1000 gives 1001, which is shown in
        // thousands with two decimals as 1.00 K, against the next target of 10.00 K, with 2 of 5
        // targets reached. Adding 1e9 passes all five.
        Assert.Equal("1 / 100", Play.Text("AchievementProgress"));
        AchieveManager.Instance.AddLevel(AchieveManager.Type.Taps, 1000);
        Assert.Equal("1.00 K / 10.00 K", Play.Text("AchievementProgress"));
        Assert.Equal("2/5", Play.Text("AchievementReached"));
        AchieveManager.Instance.AddLevel(AchieveManager.Type.Taps, 1e9f);
        Assert.Equal("5/5", Play.Text("AchievementReached"));

        Play.Restart();
        Play.Do("call UIController.ShowTab 2");
        // The reached count must still read 5/5 after the reload, so it comes from the save.
        Assert.Equal("5/5", Play.Text("AchievementReached"));
    }

    [Fact]
    public void StatisticsShowAndTheRateUsPanelComesHourly()
    {
        Play.NewGame();
        Play.Do("call UIController.ShowTab 3");
        Play.Do("call GameController.TapMoneyPlayer");
        Play.Wait(1);
        // StatValue labels are read in the order Host.Live yields them. Index 5 is the play time,
        // which changes with every frame, so it is only checked to start with 0:00:0. Any other
        // value equal to it would be filtered out as well.
        string[] values = Host.Live().Where(go => go.name == "StatValue").Select(go => go.GetComponent<UILabel>().text).ToArray();
        Assert.Equal(new[] { "2", "0", "1", "x1.05", "5.0%", "x1.00", "1" }, values.Where(v => v != values[5]));
        Assert.StartsWith("0:00:0", values[5]);

        // 3598 seconds plus a wait of 2 seconds reaches 3600, one hour, and the panel must show.
        // After RateNoMore, reaching 7200 the same way must show nothing.
        StatisticsManager.Instance.SetStat(StatisticsManager.Type.totalTime, 3598);
        Play.Wait(2);
        Assert.NotNull(Play.Find("RateUsPanel"));
        Play.Do("call GameController.RateNoMore");
        StatisticsManager.Instance.SetStat(StatisticsManager.Type.totalTime, 7198);
        Play.Wait(2);
        Assert.Null(Play.Find("RateUsPanel"));

        Play.Restart();
        // The single tap is still counted after the reload.
        Assert.Equal(1, StatisticsManager.Instance.GetStat(StatisticsManager.Type.totalTaps));
    }

    [Fact]
    public void RouletteSpinPaysThePrizeItLandsOn()
    {
        Play.NewGame();
        RouletteManager roulette = Play.Find("RouletteManager").GetComponent<RouletteManager>();
        Assert.Equal(8, roulette.prizes.Count);
        // Prize 6 pays between 15 and 24.
        Assert.InRange(roulette.prizes[6].amount, 15, 24);
        float gold = roulette.prizes[0].amount;

        // One CheatNext moves to the next era, which must double the gold prize. The test opens
        // tab 0 and then tab 5 before it reads the amount.
        Play.Do("call EraManager.CheatNext");
        Play.Do("call UIController.ShowTab 0");
        Play.Do("call UIController.ShowTab 5");
        Assert.Equal(2 * gold, roulette.prizes[0].amount, 1);

        // Only prize 3 keeps a chance, so the spin has to land on it. It pays 3 crystals, and the
        // wheel ends at 135 degrees, which is 3 slots of 360 / 8 = 45 degrees each.
        foreach (RoulettePrize p in roulette.prizes)
        {
            p.chance = p == roulette.prizes[3] ? 10 : 0;
        }
        Play.Do("click Roulette");
        Assert.Equal(3, GameController.Instance.crystals);
        Assert.Equal(135, Play.Find("Wheel").transform.localRotation.eulerAngles.z);
        // Achievement counters are saved as floats, so they are read with GetFloat.
        Assert.Equal(1, PlayerPrefs.GetFloat("AchieveRouletteTaps"));
        Assert.Equal(1, PlayerPrefs.GetFloat("AchievePrizesOpened"));
    }
}
