/*
 * StockRace is 0 and FXRace is 1, by declaration order.
 */
namespace Assets.NordeDor.Unity.Framework
{
    public enum GameIds
    {
        StockRace,
        FXRace
    }
}
