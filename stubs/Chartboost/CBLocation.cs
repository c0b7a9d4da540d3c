// Stand-in for ChartboostSDK.CBLocation (Chartboost ad locations).
namespace ChartboostSDK
{
    public enum CBLocation
    {
        LevelComplete,
        GameOver
    }
}
