/*
 * Shared string keys and a timer length, kept as constants so every caller spells them the same
 * way.
 */
namespace Assets.Scripts.src.game.def
{
    public static class GameConstants
    {
        public const string UNDO_BUTTON_TIMER_KEY = "UndoButtonTimer";

        public const string DAILY_BONUS_TIMER_KEY = "DailyBonusTimer";

        /// <summary>Seconds between two daily bonuses.</summary>
        public const float DAILY_BONUS_TIMER_VALUE = 86400f;
    }
}
