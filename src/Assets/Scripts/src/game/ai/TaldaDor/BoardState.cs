namespace Assets.Scripts.src.game.ai.TaldaDor
{
    /// <summary>
    /// State of a game: still running, drawn, or won by one side
    /// </summary>
    public enum BoardState
    {
        active,
        tie,
        AIWin,
        playerWin
    }
}
