/*
 * Play is 0, Settings 1 and Close 2, by declaration order.
 */
namespace Assets.Main.src.app.utils.components
{
    /// <summary>Indexes of DynamicSpritesHolder._ButtonIcons.</summary>
    public enum ButtonIcons
    {
        Play,
        Settings,
        Close
    }
}
