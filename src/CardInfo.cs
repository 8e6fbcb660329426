using UnityEngine;

/// <summary>
/// The popup of one card: its picture and its bonus. A tap closes it.
/// </summary>
public class CardInfo : MonoBehaviour
{
    public int index;
    public int type;
    public UI2DSprite cardInfoSprite;
    [SerializeField] UILabel bonusText;
    [SerializeField] string[] bonusNames;

    void Start()
    {
        int bonus = CardManager.Instance.cards[index].GetComponent<Card>().Bonus();
        bonusText.text = bonus > 0 ? bonusNames[type] + " +" + bonus + "%" : string.Empty;
    }

    void OnClick()
    {
        Destroy(gameObject);
    }
}
