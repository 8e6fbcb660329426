using UnityEngine;

public class FloatingText : MonoBehaviour
{
    [SerializeField] GameObject textPrefab;
    [SerializeField] GameObject tapPrefab;
    [SerializeField] Color critColor = Color.yellow;
    [SerializeField] CoinTweener coinTweener;

    /// <summary>
    /// Credits the tap's gold and floats the amount up from the tap, in the crit colour for a crit;
    /// a pooled coin flies to the money counter while the pool has one. With effects off there is
    /// no tap sprite and no coin.
    /// </summary>
    public void FloatingTap(bool crit)
    {
        float before = GameController.Instance.money;
        GameController.Instance.AddTapMoney();
        UILabel label = Instantiate(textPrefab, transform).GetComponent<UILabel>();
        label.text = "+" + UIController.Instance.MoneyParser(GameController.Instance.money - before);
        if (crit)
        {
            label.color = critColor;
        }
        if (!SettingsManager.Instance.isEffect)
        {
            return;
        }
        Instantiate(tapPrefab, transform);
        if (coinTweener.inactiveCoins.Count > 0)
        {
            coinTweener.InstantiateCoin(null, transform, transform.localPosition);
        }
    }
}
