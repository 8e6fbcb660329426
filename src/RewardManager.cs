/*
 * Routes prize payouts to GameController: AddCurrency plays the prize sound, then passes money to
 * AddMoney and crystals to AddCrystals.
 */
using UnityEngine;

public class RewardManager : MonoBehaviour
{

    public enum RewardType { money = 1, crystals = 2, milk = 3, customs = 4 };

    public static RewardManager Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void AddCurrency(RewardManager.RewardType type, float val)
    {
        SoundPlayer.Instance.PlaySound(SoundPlayer.Instance.sounds["Prize"]);
        switch (type)
        {
            case RewardType.money:
                GameController.Instance.AddMoney(val);
                break;
            case RewardType.crystals:
                // Crystals are truncated toward zero, so 2.9 grants 2.
                GameController.Instance.AddCrystals((int)val);
                break;
            case RewardType.milk:
                {
                    break;
                }
            default:
                break;
        }
    }
}
