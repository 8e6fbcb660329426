/*
 * Central UI singleton that updates currency, tap, race and era widgets, formats numbers and times
 * as text, and toggles panels and tutorials. Awake creates the window status list and the shared
 * StringBuilder. Every formatter clears that one builder before writing and returns a fresh string
 * from it. The race markers only move forward until ResetPositions lowers their stored positions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UIController : MonoBehaviour
{
    public static UIController Instance;

    [SerializeField] private UILabel tapCounter;
    [Header("Tables"), SerializeField] public UITable[] tables;
    [Header("Currency"), SerializeField] private UILabel moneyText;
    [SerializeField] private UILabel bonusText;
    [SerializeField] private UILabel premiumText;

    [Header("Race Info"), SerializeField] private UI2DSprite raceStatus;
    [SerializeField] private GameObject enemyFace;
    [SerializeField] private GameObject heroFace;

    [Header("Top Panel"), SerializeField] private UIWidget topPanel;
    [SerializeField] private UI2DSprite eraArrow;
    [SerializeField] private UI2DSprite eraCircle;
    [SerializeField] private UILabel curLevel;
    [SerializeField] private UILabel nextLevel;

    [SerializeField] GameObject bossButton, bossRace, bossLeave;
    [SerializeField] UI2DSprite bossIcon;
    [SerializeField] Sprite[] bossIcons;

    [Header("Misc"), SerializeField] GameObject[] news;
    [SerializeField] GameObject comicPanel, rateusPanel, choicePanel;
    [SerializeField] public GameObject tutorialPanel, tutorialBossPanel, tutorialCardPanel;
    [SerializeField] public TabSwitcher ts;
    [SerializeField] GameObject hallowBack, planetBtn;

    [SerializeField] public Transform menuPanel;
    public List<Windows> windows;

    /// <summary>
    /// Records whether the window of a given Type is open; its position in windows equals its Type
    /// value.
    /// </summary>
    [Serializable]
    public class Windows
    {
        public Type type;
        public bool isActive;
    }

    public enum Type
    {
        /// <summary>
        /// Default has no entry in windows; SetWindowStatus skips it.
        /// </summary>
        Default = -1,
        OfflineMoney = 00,
        Roulette = 01
    }

    WaitForSeconds hallowDelay = new WaitForSeconds(1f);
    bool hallowWanted;
    /// <summary>
    /// Waits one second before showing the backdrop, unless a hide came meanwhile; hiding happens
    /// at once in SetBackFromHallow.
    /// </summary>
    private IEnumerator SetHallow(bool f)
    {
        yield return hallowDelay;
        if (hallowWanted == f && hallowBack.activeInHierarchy != f)
            hallowBack.SetActive(f);
    }

    public void SetBackFromHallow(bool f)
    {
        // Only showing is delayed. A hide issued while a show is still waiting cancels that show.
        hallowWanted = f;
        if (f)
            StartCoroutine(SetHallow(f));
        else
        if (hallowBack.activeInHierarchy != f)
            hallowBack.SetActive(f);
    }

    public void ShowChoicePanel(bool f)
    {
        choicePanel.SetActive(f);
    }

    public void ShowTab(int index)
    {
        ts.SwitchTab(index, true);
    }

    public void ShowPlanetButton(bool f)
    {
        planetBtn.SetActive(f);
    }

    public void ShowTutorial(bool f)
    {
        tutorialPanel.SetActive(f);
    }     

    public void ShowBossTutorial()
    {
        PlayerPrefs.SetInt("BossTutorial", 1);
        tutorialBossPanel.SetActive(true);
    }

    public void ShowCardTutorial()
    {
        // CardManager calls this only while CardTutorial is 0, so writing 1 here keeps the
        // tutorial from appearing again.
        PlayerPrefs.SetInt("CardTutorial", 1);
        ShowTab(4);
        tutorialCardPanel.SetActive(true);
    }

    public void ShowRateUs(bool toShow = true)
    {
        if (toShow)
        {
            if (!rateusPanel.activeSelf)
                rateusPanel.SetActive(true);
        }
        else
        {
            rateusPanel.SetActive(false);
        }
    }

    public void EndComic()
    {
        GameController.Instance.isComic = false;
        comicPanel.SetActive(false);
        // The panel is hidden at once, and the later Destroy removes it for good.
        Destroy(comicPanel);
    }

    public void ActivateNew(int val, bool b = true)
    {
        // val indexes the news markers; CardManager passes 4.
        news[val].SetActive(b);
    }

    public void UpdateBossButton(bool on)
    {
        if(bossButton.activeSelf != on)
            bossButton.SetActive(on);
    }

    public void UpdateBossStatus(bool on)
    {
        if (bossLeave.activeSelf != on)
            bossLeave.SetActive(on);

        // Keeps bossRace the inverse of bossLeave, flipping it only when it currently equals on.
        if (bossRace.activeSelf == on)
            bossRace.SetActive(!on);
    }

    public void SetBossIcon(int val)
    {
        bossIcon.sprite2D = bossIcons[val];
    }

    public bool CheckWindowStatus(Type type)
    {
        return windows[(int)type].isActive;
    }

    public void SetWindowStatus(Type type, bool on)
    {
        if (type >= 0)
        {
            windows[(int)type].isActive = on;
        }
    }

    StringBuilder strBuilder;
    private void Awake()
    {
        Instance = this;
        windows = new List<Windows>();
        // Adds two entries, one per non-default Type, in Type order, so windows[(int)type] finds
        // the matching window.
        for (int i = 0; i < 2; i++)
        {
            Windows newWindow = new Windows();
            newWindow.isActive = false;
            newWindow.type = (Type)i;
            windows.Add(newWindow);
        }

        strBuilder = new StringBuilder();

    }
    

    public void UpdateTables()
    {
        for (int i = 0; i < tables.Length; i++)
        {
            tables[i].Reposition();
        }
    }

    public void UpdateTapCounter(int val)
    {
        tapCounter.text = val.ToString();
    }

    public string TimeParser(float val)
    {
        strBuilder.Length = 0;
        // Zero or negative time prints as all zeros.
        if (val <= 0)
        {
            strBuilder.Append("00:00:00");
            return strBuilder.ToString();
        }


        // Hours do not wrap and fractions are cut off. Example: 3725.7 s gives 1, 2 and 5, printed
        // as "1:02:05".
        strBuilder.AppendFormat("{0:0}:{1:00}:{2:00}", (int)val / 3600,
                (int)val / 60 % 60,
                (int)val % 60);

        return strBuilder.ToString();
    }

	public string Pig(int val)
	{
		strBuilder.Length = 0;
		// val is in minutes: 135 gives "2 hours 15 mins".
		strBuilder.AppendFormat("{0:0} hours {1:0} mins", val / 60, val % 60);
		return strBuilder.ToString();
	}

    public string MinSec(float val)
    {
        strBuilder.Length = 0;
        if (val <= 0)
        {
            strBuilder.Append("00:00");
            return strBuilder.ToString();
        }

        // Minutes wrap at 60, so hours are dropped: 3725 gives "02:05".
        strBuilder.AppendFormat("{0:00}:{1:00}",(int)val / 60 % 60,
            (int)val % 60);

        return strBuilder.ToString();
    }

    public string MoneyParser(float val)
    {
        strBuilder.Length = 0;

        // Each band divides by its threshold and prints two decimals, for example 2.5e16 gives
        // "25.00aa" and 1234567 gives "1.23 M". Values above 1e36 keep growing before "ah", so
        // 1e38 prints as "100.00ah".
        if (val >= 1e+15f)
        {
            if (val >= 1e+36f)
            {
                strBuilder.AppendFormat("{0:F2}ah", val / 1e+36f);
            }
            else if (val >= 1e+33f)
            {
                strBuilder.AppendFormat("{0:F2}ag", val / 1e+33f);
            }
            else if (val >= 1e+30f)
            {
                strBuilder.AppendFormat("{0:F2}af", val / 1e+30f);
            }
            else if (val >= 1e+27f)
            {
                strBuilder.AppendFormat("{0:F2}ae", val / 1e+27f);
            }
            else if (val >= 1e+24f)
            {
                strBuilder.AppendFormat("{0:F2}ad", val / 1e+24f);
            }
            else if (val >= 1e+21f)
            {
                strBuilder.AppendFormat("{0:F2}ac", val / 1e+21f);
            }
            else if (val >= 1e+18f)
            {
                strBuilder.AppendFormat("{0:F2}ab", val / 1e+18f);
            }
            else if (val >= 1e+15f)
            {
                strBuilder.AppendFormat("{0:F2}aa", val / 1e+15f);
            }

        }
        else if (val >= 1e+12f)
        {
            strBuilder.AppendFormat("{0:F2} T", val / 1e+12f);
        }
        else if (val >= 1e+9f)
        {
            strBuilder.AppendFormat("{0:F2} B", val / 1e+9f);
        }
        else if (val >= 1e+6f)
        {
            strBuilder.AppendFormat("{0:F2} M", val / 1e+6f);
        }
        else if (val >= 1000)
        {
            strBuilder.AppendFormat("{0:F2} K", val / 1000f);
        }
        else
        {
            // Below 1000 the value is rounded to a whole number with no suffix, bypassing the
            // builder; 999.6 prints as "1000", and negatives also end up here.
            return val.ToString("0");
        }

        return strBuilder.ToString();

    }

    public void UpdateMoney(float val)
    {
        moneyText.text = MoneyParser(val);
    }

    public void UpdateCrystals(int val)
    {
        premiumText.text = val.ToString();
    }

    public void UpdateBonusText(float val)
    {
        bonusText.text = "X" + val.ToString("0.00");
    }

    public void UpdateEraStatus(int val, int levelRequired, int prevLev)
    {
        // val/11 is the shown level and val%11 (0 to 10) the arrow fill out of ten. Example: val
        // 57 gives level 5 and fill 0.2. With prevLev 3 and levelRequired 8, the circle is 1 - 2/5
        // = 0.6. If levelRequired equals prevLev, the float division gives infinity or NaN instead
        // of throwing. Level 0 leaves the label blank.
        eraArrow.fillAmount = val % 11 / 10f;
        eraCircle.fillAmount = 1f - (float)(val / 11 - prevLev) / (levelRequired - prevLev);

        if (val / 11 > 0)
        {
            curLevel.text = (val / 11).ToString();
        }
        else
            curLevel.text = string.Empty;

        nextLevel.text = levelRequired.ToString();

    } 

    public void UpdateSpecialStatus(int val)
    {
        eraArrow.fillAmount = val % 11 / 10f;
        // The circle cycles in groups of five levels: val 80 gives level 7, 7 % 5 = 2, fill 0.6
        // and label "8".
        eraCircle.fillAmount = 1 - (float)(val / 11 % 5) / 5;

        curLevel.text = (val / 11 + 1).ToString();
        nextLevel.text = "5";
    }

    public void ResetPositions()
    {
        // Lowering the stored positions lets the next UpdatePositions move both faces back.
        oldHeroX = -1000;
        oldEnemyX = -1000;
    }
    public void UpdatePositions(float enemyX, float heroX ,float startX, float finishX, bool isUpdate = false)
    {
        // Progress is the fraction of the start-to-finish distance; the enemy's fraction is
        // clamped to 0..1 here.
        raceStatus.fillAmount = (heroX - startX) / (finishX - startX);
        enemyPos = (enemyX - startX) / (finishX - startX);
        if (enemyPos > 1)
            enemyPos = 1;
        if (enemyPos < 0)
            enemyPos = 0;

        // Maps the fraction onto a bar centred on 0: 0.25 on a 400-wide bar gives -200 + 100 =
        // -100.
        newHeroX = -raceStatus.localSize.x / 2 + raceStatus.fillAmount * raceStatus.localSize.x;
        // A face moves only when its new x is greater than the last one stored.
        if (newHeroX > oldHeroX)
        {
            heroFace.transform.localPosition = new Vector3(newHeroX, -22.5f, 0);
            oldHeroX = newHeroX;
        }

        newEnemyX = -raceStatus.localSize.x / 2 + enemyPos * raceStatus.localSize.x;
        if (newEnemyX > oldEnemyX)
        {
            enemyFace.transform.localPosition = new Vector3(newEnemyX, -22.5f, 0);
            oldEnemyX = newEnemyX;
        }
    }
    float enemyPos;
    float oldHeroX = -1000;
    float oldEnemyX = -1000;
    float newHeroX;
    float newEnemyX;
}
