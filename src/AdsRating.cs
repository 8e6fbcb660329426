/// <summary>
/// The highest ad content rating that AdMob may serve: G (3+), PG (7+), T (12+), MA (16+).
/// </summary>
public enum AdsRating
{
    G,
    PG,
    T,
    MA
}
