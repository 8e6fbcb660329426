using UnityEngine;

public class Card : MonoBehaviour
{
    public int cardIndex;
    public CardManager.Type type;
    [SerializeField] GameObject replayMark;
    [SerializeField] UILabel charInfo;

    /// <summary>
    /// Shows what was saved: the replay mark and, on the first card of an era, its upgrade count.
    /// </summary>
    void Start()
    {
        AfterApocReset();
        if (cardIndex % 5 == 0)
        {
            UpdateCharInfo(PlayerPrefs.GetInt("CharUpgradesAvailable" + (cardIndex / 5 + 1), 0));
        }
    }

    void OnClick()
    {
        CardManager.Instance.OpenCardInfo(cardIndex, (int)type);
    }

    /// <summary>
    /// The bonus this card gives, in percent, by its type; a Default card (an era's hero) gives none.
    /// </summary>
    public int Bonus()
    {
        CardManager m = CardManager.Instance;
        int[] bonusByType = { 0, m.levelSpeed, m.levelCrit, m.levelClick, m.levelGold };
        return bonusByType[(int)type];
    }

    /// <summary>
    /// Runs once, at the card's first unlock: its bonus is added to the card bonus of its type, saved
    /// as "CardBonus&lt;type&gt;", and GameController counts it in.
    /// </summary>
    public void AfterOpen()
    {
        CardManager.Instance.bonuses[(int)type] += Bonus();
        PlayerPrefs.SetInt("CardBonus" + (int)type, CardManager.Instance.bonuses[(int)type]);
        GameController.Instance.UpdateUpgrades();
    }

    /// <summary>
    /// A saved 1 marks a card won again in this replay.
    /// </summary>
    public void AfterApocReset()
    {
        replayMark.SetActive(PlayerPrefs.GetInt("Card" + (cardIndex + 1), 0) == 1);
    }

    public void UpdateCharInfo(int val)
    {
        charInfo.gameObject.SetActive(val > 0);
        charInfo.text = val.ToString();
    }
}
