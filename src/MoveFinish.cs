using UnityEngine;

/// <summary>
/// The race, on the finish line. The track runs by itself at finishSpeed scaled by playerBoost and
/// moves on with each tap; the rival runs at tempSpeed over playerNerf, so it gains as the level
/// rises. The hero wins when the finish line reaches it, the rival when it gets there first.
/// </summary>
public class MoveFinish : MonoBehaviour
{
    public bool isBossFailed;
    [SerializeField] float pace = 30;
    [SerializeField] float pixel = 0.00088f;
    [SerializeField] int bossCoeff = 2;
    GameObject heroCar;
    GameObject enemyCar;
    float trackRun;
    bool isBossChosen;

    private void Awake()
    {
        isBossFailed = PlayerPrefs.GetInt("BossFailed", 0) == 1;
    }

    private void Start()
    {
        ChangeCars();
        ResetAll();
    }

    void Update()
    {
        GameController gc = GameController.Instance;
        trackRun += gc.finishSpeed * gc.playerBoost * pace * Time.deltaTime;
        int step = (int)trackRun;
        trackRun -= step;
        gc.startSprite.leftAnchor.absolute -= step;
        gc.finishSprite.leftAnchor.absolute -= step;
        float rivalRun = gc.tempSpeed / gc.playerNerf * pace * Time.deltaTime;
        gc.enemy.transform.position += (rivalRun - step) * pixel * transform.right;

        if (transform.position.x <= gc.hero.transform.position.x)
        {
            Win();
        }
        else if (gc.enemy.transform.position.x >= transform.position.x)
        {
            Lose();
        }
    }

    /// <summary>
    /// The level of the run being played: the event's own count in an event run.
    /// </summary>
    int RaceLevel()
    {
        if (GameController.Instance.isHallow)
        {
            return EraManager.Instance.currentLevelHallow;
        }
        if (GameController.Instance.isXmas)
        {
            return EraManager.Instance.currentLevelXmas;
        }
        return EraManager.Instance.currentLevel;
    }

    /// <summary>
    /// Every eleventh race is the boss race; after a lost one, only when the player races the boss
    /// again from the boss button.
    /// </summary>
    bool IsBossRace()
    {
        return RaceLevel() % 11 == 10 && (!isBossFailed || isBossChosen);
    }

    /// <summary>
    /// Rivals 1 and 2 take turns, 3 is the mini boss of the sixth race and 4 the boss; the same
    /// number picks the rival's card among the five of the era or event.
    /// </summary>
    int RivalSlot()
    {
        if (IsBossRace())
        {
            return 4;
        }
        if (RaceLevel() % 11 == 5)
        {
            return 3;
        }
        return 1 + RaceLevel() % 2;
    }

    /// <summary>
    /// Puts the hero (the era's, the event's or the one chosen for the replay) and the rival of this
    /// race on the track.
    /// </summary>
    public void ChangeCars()
    {
        GameController gc = GameController.Instance;
        EraManager em = EraManager.Instance;
        GameObject hero = em.res_hero;
        GameObject[] rivals = { null, em.res_enemy[0], em.res_enemy[1], em.res_mini, em.res_boss };
        int firstCard = em.eraNum * 5;
        if (gc.isHallow)
        {
            hero = em.hallow_hero;
            rivals = new GameObject[] { null, em.hallow_enemy[0], em.hallow_enemy[1], em.hallow_mini, em.hallow_boss };
            firstCard = 100;
        }
        else if (gc.isXmas)
        {
            hero = em.xmas_hero;
            rivals = new GameObject[] { null, em.xmas_enemy[0], em.xmas_enemy[1], em.xmas_mini, em.xmas_boss };
            firstCard = 105;
        }
        else if (gc.isCustomHeroChoice)
        {
            hero = em.LoadUserHero(PlayerPrefs.GetInt("UserHeroIndex", 0));
        }

        CardManager.Instance.currentEnemy = firstCard + RivalSlot();
        Destroy(heroCar);
        Destroy(enemyCar);
        heroCar = Instantiate(hero, gc.hero.transform);
        enemyCar = Instantiate(rivals[RivalSlot()], gc.enemy.transform);
    }

    /// <summary>
    /// Sets start, finish (levelDistance away, twice as far for the boss), rival, the hero's push and
    /// the race bar back to the start of a race.
    /// </summary>
    public void ResetAll()
    {
        GameController gc = GameController.Instance;
        bool boss = IsBossRace();
        gc.SetLevelDistance(boss ? bossCoeff : 1);
        gc.startSprite.leftAnchor.absolute = 0;
        gc.finishSprite.leftAnchor.absolute = gc.levelDistance;
        gc.hero.deltaPlayerX = 0;
        gc.ResetEnemy();
        trackRun = 0;
        UIController.Instance.ResetPositions();
        UIController.Instance.SetBossIcon(boss ? 1 : 0);
        UIController.Instance.UpdateBossButton(isBossFailed);
        UIController.Instance.UpdateBossStatus(isBossChosen);
        if (boss && PlayerPrefs.GetInt("BossTutorial", 0) == 0)
        {
            UIController.Instance.ShowBossTutorial();
        }
    }

    public void Save()
    {
        PlayerPrefs.SetInt("BossFailed", isBossFailed ? 1 : 0);
    }

    /// <summary>
    /// The boss button's race button: the boss race again.
    /// </summary>
    public void RaceBoss()
    {
        isBossChosen = true;
        ChangeCars();
        ResetAll();
    }

    /// <summary>
    /// The boss button's leave button: gives the boss race up and goes back to plain races.
    /// </summary>
    public void LeaveBoss()
    {
        isBossChosen = false;
        ChangeCars();
        ResetAll();
    }

    /// <summary>
    /// The beaten rival's card opens first, then the level moves on: the event's level in an event
    /// run, none while a lost boss waits to be raced again.
    /// </summary>
    void Win()
    {
        bool boss = IsBossRace();
        CardManager.Instance.UnlockCurrent();
        AchieveManager.Instance.AddLevel(AchieveManager.Type.RacesWon, 1);
        if (boss)
        {
            AchieveManager.Instance.AddLevel(AchieveManager.Type.BossesWon, 1);
        }
        if (!isBossFailed || boss)
        {
            if (GameController.Instance.isHallow)
            {
                EraManager.Instance.NextHallowLevel();
            }
            else if (GameController.Instance.isXmas)
            {
                EraManager.Instance.NextXmasLevel();
            }
            else
            {
                EraManager.Instance.NextLevel();
                EraManager.Instance.CheckEra();
            }
        }
        if (boss)
        {
            isBossFailed = false;
            isBossChosen = false;
            Save();
        }
        ChangeCars();
        ResetAll();
    }

    void Lose()
    {
        if (IsBossRace())
        {
            isBossFailed = true;
            isBossChosen = false;
            Save();
        }
        ChangeCars();
        ResetAll();
    }
}
