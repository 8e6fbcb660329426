using UnityEngine;

/// <summary>
/// One achievement row: its progress, saved, against five rising targets.
/// </summary>
public class Achieve : MonoBehaviour
{
    public AchieveManager.Type type;
    public string achieveName;
    public GameToolkit.Localization.LocalizedLabel localizator;
    public UI2DSprite icon;
    public float[] levels;
    [SerializeField] UILabel progressText;
    [SerializeField] UILabel reachedText;
    [SerializeField] UI2DSprite progressBar;
    float progress;

    public void Load()
    {
        progress = PlayerPrefs.GetFloat("Achieve" + type, 0);
        Show();
    }

    public void AddLevel(float val)
    {
        SetLevel(progress + val);
    }

    public void SetLevel(float val)
    {
        progress = val;
        PlayerPrefs.SetFloat("Achieve" + type, progress);
        Show();
    }

    /// <summary>
    /// Shows the progress against the first target not reached yet (the last one once all are), and
    /// how many targets are reached.
    /// </summary>
    void Show()
    {
        int reached = 0;
        while (reached < levels.Length && progress >= levels[reached])
        {
            reached++;
        }
        float target = levels[Mathf.Min(reached, levels.Length - 1)];
        progressText.text = UIController.Instance.MoneyParser(progress) + " / " + UIController.Instance.MoneyParser(target);
        reachedText.text = reached + "/" + levels.Length;
        progressBar.fillAmount = Mathf.Clamp01(progress / target);
    }
}
