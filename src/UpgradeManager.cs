using System.Collections.Generic;
using UnityEngine;

public class UpgradeManager : MonoBehaviour
{
    public static UpgradeManager Instance;
    public List<UpgradeInfo> upgradeInfos;

    /// <summary>
    /// One value per shop list of GameController.
    /// </summary>
    public enum Group
    {
        upgrades = 00,
        cars = 01,
        pets = 02,
        common = 03,
        boosters = 04,
        premium = 05
    }

    [System.Serializable]
    public class UpgradeInfo
    {
        public Upgrade link;
        public int maxLevel;
    }

    private void Awake()
    {
        Instance = this;
    }
}
