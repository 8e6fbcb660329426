/*
 * Builds the roulette wheel in Start, with one prize object per configured item placed at an even
 * angle, registered with the Roulette and kept in prizes under the same index as its item.
 */
using System.Collections.Generic;
using UnityEngine;

public class RouletteManager : MonoBehaviour
{
    public GameObject prefab;
    public Roulette roulette;
    public GameObject par;

    public Sprite gold;
    public Sprite crystals;

    public RouletteItem[] items;

    public List<RoulettePrize> prizes;

    private void OnEnable()
    {
        // Runs before Start on the first activation, so it refreshes prizes built by Start only on
        // later re-enables.
        for (int i = 0; i < prizes.Count; i++)
        {
            prizes[i].RecalculateGold(items[i].quantity);
        }
    }

    void Start()
    {
        prizes = new List<RoulettePrize>();
        // Item 7 gets a new amount from 15 to 24 on each Start, so items needs at least seven
        // entries.
        items[6].quantity = Random.Range(15, 25);
        for (int i = 0; i < items.Length; i++)
        {
            RouletteItem item = items[i];
            // Even spacing: with 8 items, item 3 sits at 135 degrees, turned clockwise by the
            // negative Euler angle.
            float angle = 360.0f * ((float)i / items.Length);
            GameObject g = Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, -angle), par.transform);
            g.name = "Prize" + (i + 1);
            RoulettePrize r = g.GetComponent<RoulettePrize>();
            prizes.Add(r);
            Sprite s = gold;
            if (item.type == RewardManager.RewardType.crystals) { s = crystals; }
            r.ItemInit(item.type, item.chance, angle, s, item.quantity);
            roulette.roulettePrizes.Add(r);
        }
    }

    [System.Serializable]
    public class RouletteItem
    {
        public RewardManager.RewardType type;
        public Sprite sprite;
        public int chance = 10;
        public int quantity = 5;
    }
}
