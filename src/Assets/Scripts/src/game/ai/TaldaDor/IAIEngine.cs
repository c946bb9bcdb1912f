using Assets.Scripts.src.app.ui.Boosts;

namespace Assets.Scripts.src.game.ai.TaldaDor
{
    /// <summary>
    /// An AI opponent of one difficulty, kept in step with the game through Play
    /// </summary>
    public interface IAIEngine
    {
        void Play(Vector2 pos, Figure fig);

        Vector2 GetBestMove();

        Vector2 GetFirstBestMove();

        InspectorHint GetInspector();
    }
}
