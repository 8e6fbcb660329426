using UnityEngine;

/// <summary>
/// One slice of the roulette.
/// </summary>
public class RoulettePrize : MonoBehaviour
{
    public RewardManager.RewardType type;
    public int chance;
    public float angle;
    public float amount;
    [SerializeField] UI2DSprite icon;
    [SerializeField] UILabel amountText;
    [SerializeField] float goldPerQuantity = 100;

    public void ItemInit(RewardManager.RewardType type, int chance, float angle, Sprite sprite, int quantity)
    {
        this.type = type;
        this.chance = chance;
        this.angle = angle;
        icon.sprite2D = sprite;
        amount = quantity;
        amountText.text = quantity.ToString();
        RecalculateGold(quantity);
    }

    /// <summary>
    /// A gold prize is worth quantity * goldPerQuantity at the player's passive boost, so it grows
    /// with the player's income; other prizes keep their quantity.
    /// </summary>
    public void RecalculateGold(int quantity)
    {
        if (type == RewardManager.RewardType.money)
        {
            amount = quantity * goldPerQuantity * GameController.Instance.globalPassiveBoost;
            amountText.text = UIController.Instance.MoneyParser(amount);
        }
    }
}
