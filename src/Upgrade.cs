using System.Collections;
using UnityEngine;

/// <summary>
/// One shop row. Its price rises with its level: basePrice * priceGrowth^level, in crystals for a
/// premium row and in gold for the others. Booster and premium rows are timed boosts.
/// </summary>
public class Upgrade : MonoBehaviour
{
    public enum Effect
    {
        None = 00,
        Speed1 = 01,
        Speed2 = 02,
        Crit1 = 03,
        Crit2 = 04,
        SmallMoney = 05,
        X2Money = 06
    }

    public int level;
    public float upgradeBoost;
    public float boostCoeff = 1;
    public float findMps;
    public float fakeCommonBoost;
    public UpgradeManager.Group group;

    [SerializeField] string saveKey;
    [SerializeField] float basePrice = 10;
    [SerializeField] float priceGrowth = 1.15f;
    [SerializeField] float boostPerLevel = 0.01f;
    [SerializeField] float mpsPerLevel = 1;
    [Header("Timed boost"), SerializeField] Effect effect;
    [SerializeField] float effectValue = 2;
    [SerializeField] float normalValue = 1;
    [SerializeField] float duration = 60;
    [Space(5), SerializeField] UILabel levelText;
    [SerializeField] UILabel priceText;
    [SerializeField] UILabel timeText;
    [SerializeField] UIWidget buyButton;
    float boostLeft;

    private void Awake()
    {
        level = PlayerPrefs.GetInt("Upgrade" + saveKey, 0);
        upgradeBoost = level * boostPerLevel;
        findMps = level * mpsPerLevel;
    }

    private void Start()
    {
        ShowLevel();
    }

    float Price()
    {
        return basePrice * Mathf.Pow(priceGrowth, level);
    }

    bool CanPay()
    {
        if (group == UpgradeManager.Group.premium)
        {
            return GameController.Instance.crystals >= (int)Price();
        }
        return GameController.Instance.money >= Price();
    }

    public void CheckBuyButton()
    {
        buyButton.color = CanPay() ? Color.white : Color.gray;
    }

    public void CheckPremiumBuy()
    {
        CheckBuyButton();
    }

    void OnClick()
    {
        if (!CanPay())
        {
            return;
        }
        if (group == UpgradeManager.Group.premium)
        {
            GameController.Instance.SpendCrystals((int)Price());
        }
        else
        {
            GameController.Instance.SpendMoney(Price());
        }
        level++;
        BuyBoost(1);
        GameController.Instance.UpdateUpgrades();
        GameController.Instance.UpdateGUI();
    }

    /// <summary>
    /// Takes the row to its level: saved, and its speed and income counted again. A timed row runs
    /// its boost for count more durations.
    /// </summary>
    public void BuyBoost(int count)
    {
        PlayerPrefs.SetInt("Upgrade" + saveKey, level);
        upgradeBoost = level * boostPerLevel;
        findMps = level * mpsPerLevel;
        ShowLevel();
        if (effect != Effect.None)
        {
            AchieveManager.Instance.AddLevel(AchieveManager.Type.PowerUps, count);
            bool isRunning = boostLeft > 0;
            boostLeft += duration * count;
            if (!isRunning)
            {
                GameController.Instance.StartCoroutine(Boost());
            }
        }
    }

    void ShowLevel()
    {
        levelText.text = level.ToString();
        priceText.text = group == UpgradeManager.Group.premium ? ((int)Price()).ToString() : UIController.Instance.MoneyParser(Price());
    }

    /// <summary>
    /// Runs on GameController, so the boost goes on while the shop is closed; when the time is up
    /// the effect goes back to its normal value.
    /// </summary>
    IEnumerator Boost()
    {
        Apply(effectValue);
        while (boostLeft > 0)
        {
            timeText.text = UIController.Instance.MinSec(boostLeft);
            yield return null;
            boostLeft -= Time.deltaTime;
        }
        boostLeft = 0;
        timeText.text = string.Empty;
        Apply(normalValue);
    }

    void Apply(float val)
    {
        GameController gc = GameController.Instance;
        switch (effect)
        {
            case Effect.Speed1:
                gc.ApplySpeed1(val);
                break;
            case Effect.Speed2:
                gc.ApplySpeed2(val);
                break;
            case Effect.Crit1:
                gc.ApplyCrit1(val);
                break;
            case Effect.Crit2:
                gc.ApplyCrit2(val);
                break;
            case Effect.SmallMoney:
                gc.ApplySmallMoney(val);
                break;
            case Effect.X2Money:
                gc.ApplyX2Money(val);
                UIController.Instance.UpdateBonusText(val);
                break;
        }
    }
}
