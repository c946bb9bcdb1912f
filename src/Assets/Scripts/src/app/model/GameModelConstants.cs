/*
 * String keys that name parts of the game model, such as game state, timers, update checks and
 * cross promotion.
 */
namespace Assets.Scripts.src.app.model
{
    public static class GameModelConstants
    {
        public const string GAME_STATE = "GameState";
        public const string TIMER_MANAGER = "TimeManagerId";
        public const string CHECK_UPDATE = "CheckUpdateId";
        public const string CROSSPROMO = "CrossPromoId";

        /// <summary>
        /// Keys for parts of the game state use "GameState_" followed by the part name, e.g.
        /// GAME_STATE_SCORE is "GameState_Score".
        /// </summary>
        public const string GAME_STATE_SCORE = "GameState_Score";
        public const string GAME_STATE_STATISTICS = "GameState_Statistics";
        public const string GAME_STATE_GLOW_CHESS_STATE = "GameState_GlowChessState";
        public const string GAME_STATE_TIC_TAC_TOE_STATE = "GameState_TicTacToeState";
        public const string GAME_STATE_LEVEL_STATS = "GameState_LevelStats";
        public const string GAME_STATE_UNIQUE_EVENTS = "GameState_UniqueEvents";

        public const string GAME_STATE_PRODUCTS_OWNED = "GameState_ProductOwnedIdList";
        public const string GAME_STATE_BOOSTS_OWNED = "GameState_BoostsOwnedList";
    }
}
