namespace Assets.Scripts.src.app.screens
{
    /// <summary>
    /// Supported game types
    /// </summary>
    public enum GameType
    {
        /// <summary>
        /// Single player
        /// </summary>
        SinglePlayer,
        /// <summary>
        /// Local Muliplayer
        /// </summary>
        LocalMultiplayer,
    }
}
