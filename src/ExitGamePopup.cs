/*
 * A popup that tries to show an interstitial ad when it opens and quits the application from
 * QuitClick.
 */
using Assets.Main.src.app.components;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;

public class ExitGamePopup : BasePopupScreen
{
    public override void Init(params object[] initParams)
    {
        base.Init(initParams);
        AdsHelper.Instance.TryToShowAdMobInterest(30f, false, "POSITION_INTERESTIAL_BASIC", true);
    }

    public void QuitClick()
    {
        UnityEngine.Application.Quit();
    }
}
