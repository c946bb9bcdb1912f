namespace Assets.Scripts.src.game
{
    /// <summary>
    /// Game results
    /// </summary>
    public enum GameResult
    {
        /// <summary>
        /// Player won
        /// </summary>
        Win,
        /// <summary>
        /// Player lost
        /// </summary>
        Lose,
        /// <summary>
        /// Result was a draw
        /// </summary>
        Draw,

        MP
    }

}
