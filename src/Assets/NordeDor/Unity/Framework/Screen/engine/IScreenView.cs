/*
 * Contract for a screen view: setup from loose parameters, fades and background rendering.
 */
namespace Assets.NordeDor.Unity.Framework.Screen.engine
{
    public interface IScreenView
    {
        void Init(params object[] initParams);

        void FadeIn();

        void FadeOut();

        void RenderBackground();
    }
}
