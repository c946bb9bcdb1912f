namespace Assets.Scripts.src.game.ai.TaldaDor
{
    /// <summary>
    /// The four axes a line can run along. Each axis is walked both ways, so the opposite
    /// directions are not listed.
    /// </summary>
    public enum Direction
    {
        /// <summary>(1, 0)</summary>
        Horizontal,

        /// <summary>(0, 1)</summary>
        Vertical,

        /// <summary>(1, 1)</summary>
        Diagonal,

        /// <summary>(1, -1)</summary>
        AntiDiagonal
    }
}
