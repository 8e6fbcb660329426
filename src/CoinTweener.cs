/*
 * Hands out pooled coins. InstantiateCoin takes the last inactive coin, places it at pos, moves it
 * to the active list and resets it. The pool must not be empty: with no inactive coins the index
 * is -1 and the lookup throws.
 */
using System.Collections.Generic;
using UnityEngine;

public class CoinTweener : MonoBehaviour
{
    public GameObject endPos, endCrystal, floor;
    public List<CoinJump> activeCoins, inactiveCoins;

    public GameObject InstantiateCoin(GameObject prefab, Transform par, Vector3 pos)
    {
        CoinJump coin = inactiveCoins[(inactiveCoins.Count - 1)];
        coin.gameObject.transform.localPosition = pos;
        inactiveCoins.Remove(coin);
        activeCoins.Add(coin);
        coin.ResetCoin();
        return coin.gameObject;
    }

}
