/*
 * Names three kinds of grid animation, each with a direction.
 */
namespace Assets.Scripts.src.game.view
{
    public enum GridAnimationType
    {
        StartFromRight,
        RefreshToLeft,
        RestartToRight
    }
}
