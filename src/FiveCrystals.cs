using UnityEngine;

/// <summary>
/// The ad menu's crystals: after a rewarded video it gives five crystals.
/// </summary>
public class FiveCrystals : MonoBehaviour
{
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
            RewardManager.Instance.AddCurrency(RewardManager.RewardType.crystals, 5);
        }
    }
}
