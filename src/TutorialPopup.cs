/*
 * A popup whose Back only defers to the base implementation.
 */
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;

public class TutorialPopup : BasePopupScreen
{
    public override void Back()
    {
        base.Back();
    }
}
