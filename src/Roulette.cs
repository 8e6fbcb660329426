using System.Collections.Generic;
using UnityEngine;

public class Roulette : MonoBehaviour
{
    public List<RoulettePrize> roulettePrizes;
    [SerializeField] Transform wheel;

    /// <summary>
    /// A spin picks a prize with odds by the prizes' chances (a prize of chance 20 comes twice as
    /// often as one of 10), turns the wheel to it and pays it.
    /// </summary>
    void OnClick()
    {
        AchieveManager.Instance.AddLevel(AchieveManager.Type.RouletteTaps, 1);
        int total = 0;
        foreach (RoulettePrize p in roulettePrizes)
        {
            total += p.chance;
        }
        int roll = Random.Range(0, total);
        RoulettePrize prize = roulettePrizes[0];
        foreach (RoulettePrize p in roulettePrizes)
        {
            if (roll < p.chance)
            {
                prize = p;
                break;
            }
            roll -= p.chance;
        }
        wheel.localRotation = Quaternion.Euler(0, 0, prize.angle);
        RewardManager.Instance.AddCurrency(prize.type, prize.amount);
        AchieveManager.Instance.AddLevel(AchieveManager.Type.PrizesOpened, 1);
    }
}
