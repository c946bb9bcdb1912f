namespace Assets.Scripts.src.game.ai
{
    /// <summary>
    /// Difficulty levels
    /// </summary>
    public enum Difficulty
    {
        /// <summary>
        /// Ultra Easy - Very dumb AI
        /// </summary>
        UltraEasy,

        /// <summary>
        /// Easy - Dumb AI
        /// </summary>
        Easy,

        /// <summary>
        /// Easy Medium - Dumb AI with some solid critical moves
        /// </summary>
        EasyMedium,

        /// <summary>
        /// Medium - Pretty solid AI
        /// </summary>
        Medium,

        /// <summary>
        /// Medium Hard - Solid AI
        /// </summary>
        MediumHard,

        /// <summary>
        /// Hard - Pretty solid AI with some victories in selection of critical moves
        /// </summary>
        Hard,

        /// <summary>
        /// Hard Core - Solid AI with some solid critical moves against the player in order to maintain the victory as long as possible
        /// </summary>
        HardCore,

        /// <summary>
        /// Nightmare - Pretty uneatable AI with could mostly manage the game as long as possible. Very solid AI
        /// </summary>
        Nightmare,

        /// <summary>
        /// Difficulty for Tutorial - Hint driven target position
        /// </summary>
        Tutorial,

        /// <summary>
        /// Difficulty for Take the square alghoritm
        /// </summary>
        MinMaxAI,
    }
}
