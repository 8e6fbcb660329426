using System.Collections;
using UnityEngine;

/// <summary>
/// The ad menu's x2: after a rewarded video a tap's gold is doubled for a while.
/// </summary>
public class DoubleMoney : MonoBehaviour
{
    [SerializeField] float duration = 300;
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
            GameController.Instance.StartCoroutine(X2());
        }
    }

    /// <summary>
    /// Runs on GameController, so the x2 lasts when the ad menu is closed.
    /// </summary>
    IEnumerator X2()
    {
        GameController.Instance.ApplyX2Money(2);
        UIController.Instance.UpdateBonusText(2);
        yield return new WaitForSeconds(duration);
        GameController.Instance.ApplyX2Money(1);
        UIController.Instance.UpdateBonusText(1);
    }
}
