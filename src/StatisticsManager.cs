/*
 * Keeps the player's stats in three places: in memory, in PlayerPrefs under "Stat" plus the enum
 * name (e.g. "StattotalGold"), and in one UI row each. Awake loads the saved values and builds the
 * rows. Start then sends each value through SetStat, which saves it again and formats the row's
 * text, so SetStat needs the rows built first. AddStat adds onto the value held in memory.
 */
using UnityEngine;

public class StatisticsManager : MonoBehaviour
{
    public static StatisticsManager Instance;

    /// <summary>
    /// Values index the saved stats and the rows of par.
    /// </summary>
    public enum Type
    {
        totalGold = 00,
        totalCrystals = 01,
        totalTaps = 02,
        speedBonus = 03,
        critChance = 04,
        totalTime = 05,
        tapMult = 06,
        totalCards = 07
    }

    public UITable par;
    [SerializeField] GameObject statPrefab;
    float[] stats;
    StatPanel[] rows;

    /// <summary>
    /// Loads the saved stats and builds one row a stat.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        // Sized by the last enum value, so the values must run from zero without gaps: 7 + 1 gives
        // 8 slots.
        stats = new float[(int)Type.totalCards + 1];
        rows = new StatPanel[stats.Length];
        for (int i = 0; i < stats.Length; i++)
        {
            stats[i] = PlayerPrefs.GetFloat("Stat" + (Type)i, 0);
            rows[i] = Instantiate(statPrefab, par.transform).GetComponent<StatPanel>();
            rows[i].statName.text = ((Type)i).ToString();
        }
        par.Reposition();
    }

    private void Start()
    {
        for (int i = 0; i < stats.Length; i++)
        {
            SetStat((Type)i, stats[i]);
        }
    }

    public void AddStat(Type type, float val)
    {
        SetStat(type, stats[(int)type] + val);
    }

    /// <summary>
    /// Gold and crystals show as money, time as hours, minutes and seconds.
    /// </summary>
    public void SetStat(Type type, float val)
    {
        stats[(int)type] = val;
        PlayerPrefs.SetFloat("Stat" + type, val);
        // Whole numbers for taps and cards; the branches below replace this for the other types,
        // e.g. critChance 12.34 shows "12.3%" and speedBonus 1.5 shows "x1.50".
        string text = val.ToString("0");
        if (type == Type.totalGold || type == Type.totalCrystals)
        {
            text = UIController.Instance.MoneyParser(val);
        }
        else if (type == Type.totalTime)
        {
            text = UIController.Instance.TimeParser(val);
        }
        else if (type == Type.speedBonus || type == Type.tapMult)
        {
            text = "x" + val.ToString("0.00");
        }
        else if (type == Type.critChance)
        {
            text = val.ToString("0.0") + "%";
        }
        rows[(int)type].statValue.text = text;
    }

    public float GetStat(Type type)
    {
        return stats[(int)type];
    }
}
