using System.Collections;
using UnityEngine;

/// <summary>
/// The ad menu's x2: after a rewarded video a tap's gold is doubled for a while.
/// </summary>
public class DoubleMoney : MonoBehaviour
{
    [SerializeField] float duration = 300;
    bool isWaiting;
    static float timeLeft;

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
            bool isRunning = timeLeft > 0;
            timeLeft += duration;
            if (!isRunning)
            {
                GameController.Instance.StartCoroutine(X2());
            }
        }
    }

    /// <summary>
    /// Runs on GameController, so the x2 lasts when the ad menu is closed. The time left is shared
    /// by every ad menu, so a video while it runs adds its time, and the x2 ends once, when all the
    /// time is used.
    /// </summary>
    IEnumerator X2()
    {
        GameController.Instance.ApplyX2Money(2);
        UIController.Instance.UpdateBonusText(2);
        while (timeLeft > 0)
        {
            yield return null;
            timeLeft -= Time.deltaTime;
        }
        timeLeft = 0;
        GameController.Instance.ApplyX2Money(1);
        UIController.Instance.UpdateBonusText(1);
    }
}
