using UnityEngine;

public class TabSwitcher : MonoBehaviour
{
    [SerializeField] GameObject menu;
    [SerializeField] GameObject[] tabs;

    /// <summary>
    /// Shows tab index and hides the others; openMenu also opens the menu that holds the tabs.
    /// </summary>
    public void SwitchTab(int index, bool openMenu)
    {
        if (openMenu)
        {
            menu.SetActive(true);
        }
        for (int i = 0; i < tabs.Length; i++)
        {
            tabs[i].SetActive(i == index);
        }
    }
}
