/*
 * Holds inspector references to one era's hero, enemies, mini, boss and location objects.
 */
using UnityEngine;

public class EraInfo : MonoBehaviour 
{
    public GameObject hero, enemy1, enemy2, mini, boss;
    [Space(5)] public GameObject location; 
}
