namespace Assets.Scripts.src.game.ai.TaldaDor
{
    /// <summary>
    /// Content of a cell: the AI's symbol, the player's symbol or nothing
    /// </summary>
    public enum Figure
    {
        AI,
        player,
        empty
    }
}
