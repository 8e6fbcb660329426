using UnityEngine;

/// <summary>
/// The wait before an event run (Halloween or Christmas) can be played again. While it runs, the
/// event's start button is hidden and the label shows the time left.
/// </summary>
public class HallowCD : MonoBehaviour
{
    [SerializeField] string saveKey = "HallowCD";
    [SerializeField] float cooldown = 86400;
    [SerializeField] GameObject startButton;
    [SerializeField] UILabel timeLabel;
    float endTime;

    private void Awake()
    {
        endTime = PlayerPrefs.GetFloat(saveKey, 0);
    }

    /// <summary>
    /// The end of the wait is saved as a GameController.globalTime, so it runs on while the game is
    /// closed.
    /// </summary>
    public void SetCD()
    {
        endTime = GameController.Instance.globalTime + cooldown;
        PlayerPrefs.SetFloat(saveKey, endTime);
    }

    void Update()
    {
        float left = endTime - GameController.Instance.globalTime;
        startButton.SetActive(left <= 0);
        timeLabel.gameObject.SetActive(left > 0);
        timeLabel.text = UIController.Instance.TimeParser(left);
    }
}
