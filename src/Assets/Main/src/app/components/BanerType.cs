/*
 * Lists the banner display styles, including a combined native-and-banner style.
 */
namespace Assets.Main.src.app.components
{
    public enum BanerType
    {
        Banner,
        Native,
        NativeAndBanner,
        Classic,
    }
}
