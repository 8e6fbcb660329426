/*
 * Holds the two labels that show one statistic's name and its value.
 */
using UnityEngine;

public class StatPanel : MonoBehaviour
{
    public UILabel statName, statValue;
}
