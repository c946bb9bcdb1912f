/*
 * Lists three ad display kinds: Interestial, Native and Video.
 */
namespace Assets.Main.src.app.components
{
    public enum InterestialType
    {
        Interestial,
        Native,
        Video
    }
}
