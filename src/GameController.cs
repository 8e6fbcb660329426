/*
 * Runs the tap-racing loop and the player's currencies from a single instance set in Awake, with
 * money and crystals loaded from PlayerPrefs and saved again by every add and spend method. A
 * player tap enters through TapMoneyPlayer and TapMoney into MoveEveryToLeft, which starts
 * coroutines that slide the enemy and the start and finish markers left and push the hero right.
 * UpdateUpgrades folds the upgrade lists and the EraManager and CardManager values into speed,
 * crit and income figures. UpdateGUI shows or hides shop entries by upgrade level and era. Update
 * keeps a once-per-second clock for stats and the rate prompt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and used by other classes to reach the controller; the last instance to wake
    /// replaces any earlier one.
    /// </summary>
    public static GameController Instance = null;
    /// <summary>
    /// Income multiplier for tap and offline money, recomputed by UpdatePassiveBoost from era
    /// progress and a card bonus.
    /// </summary>
    public float globalPassiveBoost = 1;
    /// <summary>
    /// Overwritten to 5000 in Awake and later by SetLevelDistance.
    /// </summary>
    public int levelDistance = 10000;
    /// <summary>
    /// Constant in the first-run playerNerf formula.
    /// </summary>
    private float totalLevels = 14300;
    /// <summary>
    /// Set by ApplySmallMoney and applied to both offline and tap payouts.
    /// </summary>
    public float moneySmallMultiplier = 2;
    /// <summary>
    /// Extra multiplier that only tap money uses, set by ApplyX2Money.
    /// </summary>
    private float x2 = 1;
    private float hallowMoney = 1;
    /// <summary>
    /// Two speed boost sources; only the larger of speed1 and speed2 counts, both in ApplySpeed and
    /// in the shown money per second.
    /// </summary>
    public float speed1 = 1;
    public float speed2 = 1;
    /// <summary>
    /// Event factor inside playerBoost: 1 normally, 1.2 for Hallow, 1.1 for Xmas, and Xmas wins
    /// when both flags are set.
    /// </summary>
    private float hallowBoost = 1;

    /// <summary>
    /// Taken from UIController.Instance in Start and null before that, which is why the UI calls
    /// check it first.
    /// </summary>
    private UIController GameUI;

    [Header("Upgrades")]
    public List<Upgrade> upgrades;
    public List<Upgrade> carUpgrades;
    public List<Upgrade> petUpgrades;
    public List<Upgrade> commonUpgrades;
    public List<Upgrade> boosterUpgrades;
    public List<Upgrade> premiumUpgrades;

    public List<GameObject> widgets;

    [Space(10)]
    public float speedBoost;
    public float money;
    public int crystals;
    public int totalClicks; // общее колличество кликов
    /// <summary>
    /// Counts down to the once-per-second block in Update.
    /// </summary>
    private float timer;
    public CarJumping enemy;
    public CarJumping hero;
    public GameObject start;
    public UI2DSprite startSprite;
    public GameObject finish;
    public UI2DSprite finishSprite;
    public int finishSpeed;

    public float tempSpeed;
    /// <summary>
    /// Percent scale: compared against Random.Range(0, 100), so 17 means about 17 crits in 100
    /// taps.
    /// </summary>
    public float critChance;
    /// <summary>
    /// Hero speed factor from ApplySpeed; it stays 0.5 until ApplySpeed first runs.
    /// </summary>
    public float playerBoost;
    public float playerNerf;

    public MoveLayer[] moveLayers;
    /// <summary>
    /// Read with the same index as moveLayers, so it must be at least as long.
    /// </summary>
    public MoveLayerAndroid[] moveLayersAndroid;

    /// <summary>
    /// Fixed reference point; Timestamp counts seconds from it.
    /// </summary>
    private DateTime oldTime = new DateTime(2018, 11, 29);

    public GameObject petTitle;
    public GameObject commonTitle;
    public GameObject boosterTitle;

    public bool isHallow;
    public bool isXmas;

    public bool isTutorial;

    public bool isComic;

    /// <summary>
    /// Money per second and money per tap shown in the UI, both computed in UpdateUpgrades.
    /// </summary>
    public float totalMps;
    public float totalMpt;

    public UILabel mpsText;
    public UILabel mptText;

    public FloatingText floatingText;

    public bool isCustomHeroChoice;

    public bool isPause;

    /// <summary>
    /// Both ad callbacks set this flag, whether or not the rewarded video was shown.
    /// </summary>
    public bool recentAds;
    /// <summary>
    /// Crit counterparts of speed1 and speed2, set through ApplyCrit1 and ApplyCrit2.
    /// </summary>
    private float crit1;
    private float crit2;
    private float critBase;

    public bool isTutorialAnimatorActive;

    public float globalTime;
    /// <summary>
    /// Cached waits that the movement coroutines reuse instead of allocating a new one at each
    /// step.
    /// </summary>
    WaitForSeconds playerDelay;
    WaitForSeconds speedDelay;

    void Awake()
    {
        // Missing keys default to no custom hero, tutorial on, zero money and crystals, and both
        // events off.
        isCustomHeroChoice = PlayerPrefs.GetInt("IsCustomHeroChoice", 0) > 0;
        isTutorial = PlayerPrefs.GetInt("Tutorial", 1) == 1;
        money = PlayerPrefs.GetFloat("Money", 0);
        crystals = PlayerPrefs.GetInt("Crystals", 0);
        isHallow = false;
        if (PlayerPrefs.GetInt("isHallow", 0) > 0)
        {
            isHallow = true;
        }
        isXmas = false;
        if (PlayerPrefs.GetInt("isXmas", 0) > 0)
        {
            isXmas = true;
        }

        levelDistance = 5000;
        finishSpeed = 15;
        tempSpeed = 10;

        globalPassiveBoost = 1;

        Instance = this;
        playerBoost = 0.5f;
        critChance = 0;
        // The start and finish objects must carry UI2DSprite components, because every movement
        // step shifts their left anchors.
        startSprite = start.GetComponent<UI2DSprite>();
        finishSprite = finish.GetComponent<UI2DSprite>();
    }

    /// <summary>
    /// Tap cooldown in seconds, counted down in FixedUpdate; TapMoneyPlayer ignores taps while it
    /// is above zero.
    /// </summary>
    public float tapCd;

    public void SetPause(bool f)
    {
        isPause = f;
        if (isPause)
        {
            // A timeScale of 0 stops FixedUpdate and freezes scaled timers and WaitForSeconds
            // coroutines, while Update keeps running.
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// Distance grows with the level on the first run and is a flat 10000 afterwards, both times
    /// scaled by bossCoeff: level 20 with bossCoeff 3 gives (5000 + 20) * 3 = 15060 on run 1 and
    /// 30000 on later runs.
    /// </summary>
    public void SetLevelDistance(int bossCoeff)
    {

        if (EraManager.Instance.replays > 1)
        {
            levelDistance = 10000 * bossCoeff;
        }
        else
        {
            levelDistance = (5000 + EraManager.Instance.currentLevel) * bossCoeff;
        }
    }

    void OnDestroy()
    {
        // Removes the handlers that Start added, so the static ad events stop calling into this
        // destroyed controller.
        AdMob.OnRewardedVideoShown -= AfterAds;
        AdMob.OnRewardedVideoNotShown -= AbortedAds;
    }

    private void AbortedAds()
    {
        recentAds = true;
    }

    private void AfterAds()
    {
        recentAds = true;
    } 

    IEnumerator RefreshGUI()
    {
        yield return new WaitForSeconds(2);
        UpdateGUI(true);
    }


    void Start()
    {
        globalTime = Timestamp(DateTime.Now);
        playerDelay = new WaitForSeconds(0.01f);
        speedDelay = new WaitForSeconds(0.0025f);
        // The passive boost is computed first; UpdateUpgrades then recomputes it along with speed
        // and crit, and UpdateGUI uses the new levels.
        UpdatePassiveBoost();
        GameUI = UIController.Instance;
        Time.timeScale = 1;
        timer = 1;
        UpdateUpgrades();
        UpdateGUI(true);
        // Example: currentLevel 100 gives 14300 / (14300 + 7900) ≈ 0.644.
        playerNerf = totalLevels / (totalLevels + 79 * EraManager.Instance.currentLevel);
        if (EraManager.Instance.replays > 1)
        {
            // From the second run: replays 2, eraNum 0 and eraStatus 0 give 1 / (80 * 1 * 1) =
            // 0.0125, and every extra run adds 20 powers of 1.03.
            playerNerf = 1 / (80 * Mathf.Pow(1.03f, EraManager.Instance.eraNum + 20 * (EraManager.Instance.replays - 2)) * (1 + 0.03f * EraManager.Instance.eraStatus));
        }

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        if (isTutorial)
        {
            GameUI.ShowTutorial(true);
            hero.NoAnimator();
        }

        AdMob.OnRewardedVideoShown += AfterAds;
        AdMob.OnRewardedVideoNotShown += AbortedAds;

    }

    public void ApplyCrit1(float val) // то же самое, что и для спида, но для крита
    {
        crit1 = val;
        ApplyCrit();
    }

    public void ApplyCrit2(float val)
    {
        crit2 = val;
        ApplyCrit();
    }

    public void ApplyCrit()
    {
        // Example: base 5, crit1 10, crit2 3 and card bonus 2 give 5 + 10 + 2 = 17 percent.
        critChance = critBase + Mathf.Max(crit1, crit2) + CardManager.Instance.bonuses[2];
    }

    /// <summary>
    /// The balance is not checked here, so the caller decides whether the player can afford it; the
    /// method saves, then refreshes the gold display and the buy buttons.
    /// </summary>
    public void SpendMoney(float val)
    {
        money -= val;
        Save();
        UpdateCurrencyGold();
    }

    public void SpendCrystals(int val)
    {
        crystals -= val;
        Save();
        UpdateCurrencyCrystals();
    }

    /// <summary>
    /// Counts toward the total-gold stat and achievement before saving and refreshing the shop.
    /// </summary>
    public void AddMoney(float val)
    {
        money += val;
        StatisticsManager.Instance.AddStat(StatisticsManager.Type.totalGold, val);
        AchieveManager.Instance.AddLevel(AchieveManager.Type.TotalGold, val);
        Save();
        UpdateCurrencyGold();
    }
    public void AddCrystals(int val)
    {
        crystals += val;
        StatisticsManager.Instance.AddStat(StatisticsManager.Type.totalCrystals, val);
        AchieveManager.Instance.AddLevel(AchieveManager.Type.TotalCrystals, val);
        Save();
        UpdateCurrencyCrystals();
    }

    private float enableTimer;
    private float crystalsTimer;

    /// <summary>
    /// A single delayed movement step; the loop version below repeats the same step num times.
    /// </summary>
    IEnumerator SpeedReduction(float t, float en, int lev)
    {
        yield return new WaitForSeconds(t);
        startSprite.leftAnchor.absolute -= lev;
        finishSprite.leftAnchor.absolute -= lev;
        enemy.gameObject.transform.position -= en * transform.right;
        if (isTutorial)
        {
            for (int i = 0; i < moveLayers.Length; i++)
            {
                moveLayers[i].AnimateGround(0.1f);
                moveLayersAndroid[i].AnimateGround(0.1f);
            }
        }
    }

    /// <summary>
    /// Runs num steps, one per speedDelay wait and so at most one per frame. Each step shifts the
    /// anchors by lev units and the enemy left by en world units, so 72 steps of 0.00176 move the
    /// enemy about 0.127.
    /// </summary>
    IEnumerator SpeedReductionOptimized(int num, float en, int lev)
    {
        for (int i = 0; i < num; i++)
        {
            yield return speedDelay;
            startSprite.leftAnchor.absolute -= lev;
            finishSprite.leftAnchor.absolute -= lev;
            enemy.gameObject.transform.position -= en * transform.right;
            if (isTutorial)
            {
                for (int p = 0; p < moveLayers.Length; p++)
                {
                    moveLayers[p].AnimateGround(0.1f);
                    moveLayersAndroid[p].AnimateGround(0.1f);
                }
                // In the tutorial the flag stays true while steps run and clears on the final
                // step.
                isTutorialAnimatorActive = true;
                if (i == num - 1)
                {
                    isTutorialAnimatorActive = false;
                }
            }
        }
    }

    public void ApplySmallMoney(float val)
    {
        moneySmallMultiplier = val;
    }

    /// <summary>
    /// Example: val 100 with multiplier 2 and boost 16 adds 3200; the prize sound plays first.
    /// </summary>
    public void AddOfflineMoney(float val)
    {
        SoundPlayer.Instance.PlaySound(SoundPlayer.Instance.sounds["Prize"]);
        float adsValue = moneySmallMultiplier * globalPassiveBoost * val;
        StatisticsManager.Instance.AddStat(StatisticsManager.Type.totalGold, adsValue);
        AchieveManager.Instance.AddLevel(AchieveManager.Type.TotalGold, adsValue);
        money += adsValue;
        Save();
        UpdateCurrencyGold();
    }

    public void ApplyX2Money(float val)
    {
        x2 = val;
    }


    public void AddTapMoney(float x = 1f)
    {
        // Same scaling as offline money plus the x2 factor: x 1, x2 2, multiplier 2 and boost 16
        // give 64.
        float adsValue = x2 * moneySmallMultiplier * globalPassiveBoost * x;
        StatisticsManager.Instance.AddStat(StatisticsManager.Type.totalGold, adsValue);
        AchieveManager.Instance.AddLevel(AchieveManager.Type.TotalGold, adsValue);
        money += adsValue;
        Save();
        UpdateCurrencyGold();
    }

    IEnumerator PlayerRight(float val, float t)
    {
        yield return playerDelay;
        hero.deltaPlayerX += val;
    }

    /// <summary>
    /// Adds val to the hero offset ten times, once per playerDelay wait, so 2 per step means 20 per
    /// call.
    /// </summary>
    IEnumerator PlayerRightOptimized(float val)
    {
        for (int i = 0; i < 10; i++)
        {
            yield return playerDelay;
            hero.deltaPlayerX += val;
        }
    }

    /// <summary>
    /// One tap's worth of movement. In the tutorial the enemy moves a fixed 150 steps; otherwise
    /// steps = (50 + level / 10) * (1 + card bonus 3 / 100), truncated, so level 100 with bonus 20
    /// gives 72.
    /// </summary>
    void MoveEveryToLeft()
    {
        if (isTutorial)
        {
            hero.ActivateAnimator();
            StartCoroutine(SpeedReductionOptimized(150, 0.00176f, 2));
        }
        else
        {
            StartCoroutine(SpeedReductionOptimized((int)((50 + upgrades[0].level / 10f) * (1 + CardManager.Instance.bonuses[3] / 100f)), 0.00176f, 2));
            // Checked only before the coroutine starts, so overlapping taps can carry the offset
            // past 200 by up to 20 each.
            if (hero.deltaPlayerX < 200)
            {
                StartCoroutine(PlayerRightOptimized(2f));
            }
        }

        // A layer gains 10 percent of its base speed while it is at or below 1.5 times base, so it
        // can reach 1.6 times: base 10 goes to 15, then to 16, and stops.
        for (int i = 0; i < moveLayers.Length; i++)
        {
            if (moveLayers[i].gameSpeed <= moveLayers[i].basicSpeed * 1.5f)
            {
                moveLayers[i].gameSpeed += moveLayers[i].basicSpeed * 0.1f;
            }
            if (moveLayersAndroid[i].gameSpeed <= moveLayersAndroid[i].basicSpeed * 1.5f)
            {
                moveLayersAndroid[i].gameSpeed += moveLayersAndroid[i].basicSpeed * 0.1f;
            }
        }
    }

    /// <summary>
    /// Player entry point: unlike a direct TapMoney call, it records the tap in stats and
    /// achievements and plays the sound.
    /// </summary>
    public void TapMoneyPlayer()
    {
        if (tapCd <= 0)
        {
            StatisticsManager.Instance.AddStat(StatisticsManager.Type.totalTaps, 1);
            AchieveManager.Instance.AddLevel(AchieveManager.Type.Taps, 1);
            SoundPlayer.Instance.PlaySound(SoundPlayer.Instance.sounds["Tap"]);
            TapMoney();
        }
    }

    public void TapMoney()
    {

        totalClicks++;

        // Fires when the count hits exactly 5: the tutorial panel reopens and 64 gold is granted
        // through AddMoney.
        if (isTutorial && totalClicks == 5)
        {
            UIController.Instance.ShowTutorial(true);
            AddMoney(64);
        }

        GameUI.UpdateTapCounter(totalClicks);
        MoveEveryToLeft();
        // A crit runs the movement a second time, doubling the distance, and makes the hero jump.
        if (UnityEngine.Random.Range(0f, 100f) < critChance)
        {
            hero.isJump = true;
            MoveEveryToLeft();
            floatingText.FloatingTap(true);
        }
        else
        {
            floatingText.FloatingTap(false);
        }

    }

    public void EndTutorial()
    {
        isTutorial = false;
        // Persists the flag that Awake reads, so the tutorial stays off on the next launch.
        PlayerPrefs.SetInt("Tutorial", 0);
    }

    private TimeSpan difference;

    public float Timestamp(DateTime dateTime)
    {
        // The span is also kept in difference; the return value is the elapsed seconds as a float.
        difference = dateTime.Subtract(oldTime);
        return (float)difference.TotalSeconds;
    }

    private float timeTimer;
    void Update()
    {
        // globalTime is refreshed once per second of scaled time.
        timeTimer -= Time.deltaTime;
        if (timeTimer <= 0)
        {
            globalTime = Timestamp(DateTime.Now);
            timeTimer = 1;
        }
        // During the tutorial the finish stops and playerNerf is forced to 2 every frame; once the
        // tutorial ends, playerNerf keeps 2 until ResetEnemy recomputes it.
        if (isTutorial)
        {
            finishSpeed = 0;
            playerNerf = 2f;
        }
        else
        {
            finishSpeed = 15;
        }

        enableTimer -= Time.deltaTime;
        crystalsTimer -= Time.deltaTime;

        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            if (UIController.Instance)
            {
                // The shown money per second uses the larger speed source, matching ApplySpeed.
                mpsText.text = UIController.Instance.MoneyParser(totalMps * Mathf.Max(speed1, speed2));
                mptText.text = UIController.Instance.MoneyParser(totalMpt);
            }
            if (StatisticsManager.Instance.par.gameObject.activeInHierarchy)
            {
                StatisticsManager.Instance.SetStat(StatisticsManager.Type.speedBonus, playerBoost);
                StatisticsManager.Instance.SetStat(StatisticsManager.Type.critChance, critChance);
            }

            StatisticsManager.Instance.AddStat(StatisticsManager.Type.totalTime, 1);
            // Offers the rate prompt at every full hour of total play time, such as 3600 or 7200
            // seconds, until RateNoMore stores the Rated key.
            if (StatisticsManager.Instance.GetStat(StatisticsManager.Type.totalTime) % 3600 == 0 && UIController.Instance && PlayerPrefs.GetInt("Rated", 0) == 0)
            {
                UIController.Instance.ShowRateUs(true);
            }
            AchieveManager.Instance.AddLevel(AchieveManager.Type.TimeInGame, 1);
            timer = 1.0f;
        }
    }

    public void RateNoMore()
    {
        PlayerPrefs.SetInt("Rated", 1);
        UIController.Instance.ShowRateUs(false);
    }

    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the cooldown drops once
        // per physics step.
        tapCd -= Time.deltaTime;
        if (GameUI)
        {
            GameUI.UpdatePositions(enemy.gameObject.transform.position.x, hero.gameObject.transform.position.x, start.gameObject.transform.position.x, finish.gameObject.transform.position.x, true);
        }
    }

    public void UpdateCurrencyGold()
    {
        if (GameUI)
        {
            GameUI.UpdateMoney(money);
        }
        // Rechecks the buy buttons of the five non-premium lists; premiumUpgrades are handled by
        // UpdateCurrencyCrystals with CheckPremiumBuy instead.
        if (enableTimer <= 0)
        {
            for (int i = 0; i < upgrades.Count; i++)
            {
                upgrades[i].CheckBuyButton();
            }
            for (int i = 0; i < carUpgrades.Count; i++)
            {
                carUpgrades[i].CheckBuyButton();
            }
            for (int i = 0; i < commonUpgrades.Count; i++)
            {
                commonUpgrades[i].CheckBuyButton();
            }
            for (int i = 0; i < petUpgrades.Count; i++)
            {
                petUpgrades[i].CheckBuyButton();
            }
            for (int i = 0; i < boosterUpgrades.Count; i++)
            {
                boosterUpgrades[i].CheckBuyButton();
            }
            enableTimer = 0;
        }

    }

    public void UpdateCurrencyCrystals()
    {
        if (GameUI)
        {
            GameUI.UpdateCrystals(crystals);
        }
        if (crystalsTimer <= 0)
        {
            for (int i = 0; i < premiumUpgrades.Count; i++)
            {
                premiumUpgrades[i].CheckPremiumBuy();
            }
            crystalsTimer = 0;
        }
    }

    public void UpdateGUI(bool isRepos = false) // блокировка кнопок в магазине, кажись, а также отображение виджетов
    {
        if (GameUI)
        {
            GameUI.SetBackFromHallow(isHallow || isXmas);
        }

        UpdateCurrencyCrystals();
        UpdateCurrencyGold();

        // this is awful stuff, but it works somehow

        SetActive(boosterTitle, (upgrades[0].level >= 20));
        SetActive(boosterUpgrades[0].gameObject, (upgrades[0].level >= 20));
        SetActive(boosterUpgrades[1].gameObject, (upgrades[0].level >= 80));
        SetActive(boosterUpgrades[2].gameObject, (upgrades[0].level >= 120));
        SetActive(boosterUpgrades[3].gameObject, (upgrades[0].level >= 200));

        // Common entries unlock one per era, at eraNum above 0, 1, 2, 3 and 4, and all at once
        // from the second run.
        SetActive(commonTitle, EraManager.Instance.eraNum > 0 || EraManager.Instance.replays > 1);
        SetActive(commonUpgrades[0].gameObject, EraManager.Instance.eraNum > 0 || EraManager.Instance.replays > 1);
        SetActive(commonUpgrades[1].gameObject, EraManager.Instance.eraNum > 1 || EraManager.Instance.replays > 1);
        SetActive(commonUpgrades[2].gameObject, EraManager.Instance.eraNum > 2 || EraManager.Instance.replays > 1);
        SetActive(commonUpgrades[3].gameObject, EraManager.Instance.eraNum > 3 || EraManager.Instance.replays > 1);
        SetActive(commonUpgrades[4].gameObject, EraManager.Instance.eraNum > 4 || EraManager.Instance.replays > 1);

        // Widget i follows whether commonUpgrades[i] is owned, so there may not be more widgets
        // than common upgrades.
        for (int i = 0; i < widgets.Count; i++)
        {
            SetActive(widgets[i], commonUpgrades[i].level > 0);
        }

        // Pets unlock at eraNum above 0, 4, 9 and 14, or all from the second run.
        SetActive(petTitle, EraManager.Instance.eraNum > 0 || EraManager.Instance.replays > 1);
        SetActive(petUpgrades[0].gameObject, EraManager.Instance.eraNum > 0 || EraManager.Instance.replays > 1);
        SetActive(petUpgrades[1].gameObject, EraManager.Instance.eraNum > 4 || EraManager.Instance.replays > 1);
        SetActive(petUpgrades[2].gameObject, EraManager.Instance.eraNum > 9 || EraManager.Instance.replays > 1);
        SetActive(petUpgrades[3].gameObject, EraManager.Instance.eraNum > 14 || EraManager.Instance.replays > 1);


        // Tables are rebuilt only when asked to, as Start and RefreshGUI do.
        if (GameUI && isRepos)
        {
            GameUI.UpdateTables();
        }
    }

    /// <summary>
    /// Calls GameObject.SetActive only when activeSelf differs from show.
    /// </summary>
    private void SetActive(GameObject go, bool show)
    {
        if (show)
        {
            if (!go.activeSelf)
            {
                go.SetActive(true);
            }
        }
        else
        {
            if (go.activeSelf)
            {
                go.SetActive(false);
            }
        }
    }
    public void ApplySpeed1(float val)
    {
        speed1 = val;
        ApplySpeed();
    }
    public void ApplySpeed2(float val)
    {
        speed2 = val;
        ApplySpeed();
    }
    private void ApplySpeed()
    {
        hallowBoost = 1;
        if (isHallow)
        {
            hallowBoost = 1.2f;
        }
        if (isXmas)
        {
            hallowBoost = 1.1f;
        }
        // Example: card bonus 10, speedBoost 2, no event and speeds 1 and 1.5 give 1.1 * 2 * 1 *
        // 1.5 = 3.3.
        playerBoost = (1 + CardManager.Instance.bonuses[1] / 100f) * speedBoost * hallowBoost * Mathf.Max(speed1, speed2);
    }

    public void ResetEnemy()
    {
        SoundPlayer.Instance.PlaySound(SoundPlayer.Instance.sounds["Enemy"]);
        // Places the enemy level with the hero on x, with y and z at zero in local space, then
        // recomputes playerNerf and the passive boost for the current level and era.
        enemy.gameObject.transform.localPosition = new Vector3(hero.gameObject.transform.localPosition.x, 0, 0);
        playerNerf = totalLevels / (totalLevels + 79 * EraManager.Instance.currentLevel);
        if (EraManager.Instance.replays > 1)
        {
            playerNerf = 1 / (80 * Mathf.Pow(1.03f, EraManager.Instance.eraNum + 20 * (EraManager.Instance.replays - 2)) * (1 + 0.03f * EraManager.Instance.eraStatus));
        }
        UpdatePassiveBoost();
    }

    private void UpdatePassiveBoost()
    {
        // The boost doubles for each era and each era status, and every extra run adds 21
        // doublings: eraNum 3, replays 1, eraStatus 1 and no card bonus give 2^3 * 2^1 = 16.
        globalPassiveBoost = Mathf.Pow(2, EraManager.Instance.eraNum + 21 * (EraManager.Instance.replays - 1)) * Mathf.Pow(2, EraManager.Instance.eraStatus) * (1 + CardManager.Instance.bonuses[4] / 100f);
        // Capped at 1e30, below the float maximum of about 3.4e38.
        if (globalPassiveBoost > 1.00E30f)
        {
            globalPassiveBoost = 1.00E30f;
        }
    }

    /// <summary>
    /// Recomputes every upgrade-derived value; call it after any level change so that speed, crit
    /// and income stay in step.
    /// </summary>
    public void UpdateUpgrades()
    {
        for (int i = 0; i < widgets.Count; i++)
        {
            SetActive(widgets[i], commonUpgrades[i].level > 0);
        }
        float tempSpeedBoost = 0;
        for (int i = 0; i < upgrades.Count; i++)
        {
            tempSpeedBoost += upgrades[i].upgradeBoost;
        }
        globalPassiveBoost = tempSpeedBoost;
        UpdatePassiveBoost();
        tempSpeedBoost = 0;
        for (int i = 0; i < carUpgrades.Count; i++)
        {
            tempSpeedBoost += carUpgrades[i].upgradeBoost;
        }
        for (int i = 0; i < petUpgrades.Count; i++)
        {
            tempSpeedBoost += petUpgrades[i].upgradeBoost;
        }
        for (int i = 0; i < commonUpgrades.Count; i++)
        {
            tempSpeedBoost += commonUpgrades[i].upgradeBoost;
        }

        float eraBoost = 0;
        // The first-era bonus applies only in era 0 of the first run: currentLevel 35 gives 0.05 +
        // 0.1 = 0.15.
        if (EraManager.Instance.eraNum == 0 && EraManager.Instance.replays == 1)
        {
            eraBoost = 0.05f + EraManager.Instance.currentLevel / 350f;
        }
        speedBoost = 1 + eraBoost + tempSpeedBoost;
        ApplySpeed();
        // Base crit in percent: 5, plus 0.002 per level of four upgrades, plus 0.02 per level of
        // petUpgrades[1]; pet level 50 alone gives 6.
        critBase = 5 + commonUpgrades[0].level * 0.002f + commonUpgrades[2].level * 0.002f + carUpgrades[0].level * 0.002f + carUpgrades[3].level * 0.002f + petUpgrades[1].level * 0.02f;
        ApplyCrit();
        StatisticsManager.Instance.SetStat(StatisticsManager.Type.tapMult, 1 + upgrades[0].level / 1000f);
        totalMps = 0;
        for (int i = 0; i < carUpgrades.Count; i++)
        {
            if (carUpgrades[i].level > 0)
            {
                totalMps += carUpgrades[i].boostCoeff * carUpgrades[i].findMps;
            }
        }
        for (int i = 0; i < petUpgrades.Count; i++)
        {
            if (petUpgrades[i].level > 0)
            {
                totalMps += petUpgrades[i].boostCoeff * petUpgrades[i].findMps;
            }
        }
        for (int i = 0; i < commonUpgrades.Count; i++)
        {
            if (commonUpgrades[i].level > 0)
            {
                totalMps += commonUpgrades[i].fakeCommonBoost;
            }
        }
        // Owned car and pet upgrades add boostCoeff * findMps, owned common upgrades add their
        // fakeCommonBoost, and the sum is scaled by 50000.
        totalMps *= 50000;
        // Money per tap is a quarter of money per second times (0.5 + level / 1000): 1000 per
        // second at level 500 gives 250.
        totalMpt = totalMps * (0.5f + upgrades[0].level / 1000f) / 4;
    }

    public void SetXmas(bool val) // короче функция для ивентов
    {
        // Only stores and saves the flag; hallowBoost changes on the next ApplySpeed call.
        isXmas = val;
        Save();
    }

    public void SetHallow(bool val)
    {
        isHallow = val;
        Save();
    }

    private void Save()
    {
        // Writes money, crystals and the two event flags, as 0 or 1, under the keys that Awake
        // reads; EndTutorial saves the tutorial flag separately.
        PlayerPrefs.SetFloat("Money", money);
        PlayerPrefs.SetInt("Crystals", crystals);
        if (isHallow)
        {
            PlayerPrefs.SetInt("isHallow", 1);
        }
        else
        {
            PlayerPrefs.SetInt("isHallow", 0);
        }
        if (isXmas)
        {
            PlayerPrefs.SetInt("isXmas", 1);
        }
        else
        {
            PlayerPrefs.SetInt("isXmas", 0);
        }
    }
}
