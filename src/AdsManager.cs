/*
 * Opens the ad popup on request and, from era level 30 on, shows the deLorian object every 180
 * seconds by replaying its position tween. Below that level Update skips the countdown, so the
 * timer stays where it is.
 */
using UnityEngine; 

public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;
    public GameObject deLorian;
    public float deTimer;
    public GameObject advMenu;
    public AdsChest adsChest;
    public DoubleMoney doubleMoney;
    public FiveCrystals fiveCrystals;

    TweenPosition tp;

    public void OpenAdvPopup(bool isProf)
    {
        Instantiate(advMenu, UIController.Instance.menuPanel);
    }

    private void Awake()
    {
        Instance = this;
    }

    private void Professor()
    {
        deTimer -= Time.deltaTime;
        if (deTimer <= 0)
        {
            // If the object is still showing when the timer runs out, the tween is not replayed,
            // but the timer still restarts at 180.
            if (!deLorian.activeInHierarchy)
            {
                tp = deLorian.GetComponent<TweenPosition>();
                tp.ResetToBeginning();
                tp.PlayForward();
                deLorian.SetActive(true);
            }
            deTimer = 180f;
        }
    }

    private void Start()
    {
        deTimer = 180;
    }

    void Update ()
    {
        if (EraManager.Instance.currentLevel >= 30)
        {
            Professor();
        }

    }
}
