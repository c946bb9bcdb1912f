namespace Assets.NordeDor.Unity.Framework.Screen.engine
{
    /// <summary>The screen to open at start instead of the main menu (set when the game starts from a notification).</summary>
    public static class LoadState
    {
        public static ScreenItem _LoadScreen;
    }
}
