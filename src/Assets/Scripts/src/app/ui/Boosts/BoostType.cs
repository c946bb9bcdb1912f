namespace Assets.Scripts.src.app.ui.Boosts
{
    /// <summary>
    /// Supported Boost types
    /// </summary>
    public enum BoostType
    {
        /// <summary>
        /// Rewind boost
        /// </summary>
        Rewind,
        /// <summary>
        /// Inspector boost
        /// </summary>
        Inspector,
        /// <summary>
        /// Black out boost
        /// </summary>
        BlackOut,
    }
}
