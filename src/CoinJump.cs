using UnityEngine;

/// <summary>
/// A pooled coin of CoinTweener: it flies to the money counter, then goes back to the pool.
/// </summary>
public class CoinJump : MonoBehaviour
{
    [SerializeField] CoinTweener tweener;
    [SerializeField] float flightTime = 0.5f;
    Vector3 from;
    float flight;

    public void ResetCoin()
    {
        from = transform.position;
        flight = 0;
        gameObject.SetActive(true);
    }

    void Update()
    {
        flight += Time.deltaTime / flightTime;
        transform.position = Vector3.Lerp(from, tweener.endPos.transform.position, flight);
        if (flight >= 1)
        {
            tweener.activeCoins.Remove(this);
            tweener.inactiveCoins.Add(this);
            gameObject.SetActive(false);
        }
    }
}
