using UnityEngine;

/// <summary>
/// The ad menu's chest: after a rewarded video it gives a chest of gold, chestGold taps' worth at
/// the player's boosts (GameController.AddOfflineMoney).
/// </summary>
public class AdsChest : MonoBehaviour
{
    [SerializeField] float chestGold = 500;
    bool isWaiting;

    void OnEnable()
    {
        AdMob.OnRewardedVideoShown += Reward;
    }

    void OnDisable()
    {
        AdMob.OnRewardedVideoShown -= Reward;
    }

    void OnClick()
    {
        isWaiting = true;
        AdMob.Instance.ShowVideoBanner();
    }

    void Reward()
    {
        if (isWaiting)
        {
            isWaiting = false;
            GameController.Instance.AddOfflineMoney(chestGold);
            AchieveManager.Instance.AddLevel(AchieveManager.Type.ChestsOpened, 1);
        }
    }
}
