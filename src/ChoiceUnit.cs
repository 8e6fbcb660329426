using UnityEngine;

/// <summary>
/// One era's hero on the choice panel of a replay.
/// </summary>
public class ChoiceUnit : MonoBehaviour
{
    public int index;
    public UI2DSprite icon;

    /// <summary>
    /// Makes this hero the one on the track; the choice is saved (IsCustomHeroChoice, and
    /// UserHeroIndex through LoadUserHero), so it stays after a restart.
    /// </summary>
    void OnClick()
    {
        EraManager.Instance.LoadUserHero(index);
        GameController.Instance.isCustomHeroChoice = true;
        PlayerPrefs.SetInt("IsCustomHeroChoice", 1);
        UIController.Instance.ShowChoicePanel(false);
        CardManager.Instance.ChooseIsNotActive();
        GameController.Instance.finish.GetComponent<MoveFinish>().ChangeCars();
    }
}
