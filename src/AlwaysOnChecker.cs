/*
 * Activates the comic intro and the prize menu when this component awakes.
 */
using UnityEngine;

public class AlwaysOnChecker : MonoBehaviour
{
    public GameObject comicIntro;
    public GameObject prizeMenu;

    private void Awake()
    {
        comicIntro.SetActive(true);
        prizeMenu.SetActive(true);
    }
}
