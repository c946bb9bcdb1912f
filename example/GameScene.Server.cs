// The services beside the game: the server config (ServerModel) and the rate-us mediator in the scene, and the
// popups of rate-us, the update check, cross-promo and the watch-video offer in the prefab table. The first commit
// has no class for the rate-us, update and cross-promo popups: each is the game's BasePopupScreen with the texts
// (I2 terms) it shows; the rate-us buttons call RateUsMediator.RateClicked / LaterClicked / NeverClicked.
using Assets.Main.src.app.screens.popup;
using Assets.NordeDor.Unity.Framework.MonoBehaviours;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using Assets.Scripts.src.app;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class GameScene
    {
        private static void BuildServices()
        {
            Prefabs.Register(ScreenIds.RateUsPopUp._ScreenId, () => Popup("RateUsPopUp", "Having Fun", "Give Us 5 Stars", "Rate Us", "Later", "Butons/No"));
            Prefabs.Register(ScreenIds.UpdateVersionPopup._ScreenId, () => Popup("UpdateVersionPopup", "New Version Available", "Update"));
            Prefabs.Register(ScreenIds.CrossPromoGamePopup._ScreenId, () => Popup("CrossPromoGamePopup", "Play Now"));
            Prefabs.Register(ScreenIds.WatchVideoPopup._ScreenId, () => Screen<WatchVideoPopupView>("WatchVideoPopup"));

            var server = NewRoot("ServerModel");
            server.AddComponent<ServerModel>();
            var rateUs = NewRoot("RateUsMediator");
            rateUs.AddComponent<RateUsMediator>();
            foreach (var root in new[] { server, rateUs })
            {
                Prefabs.Fill(root);
                root.SetActive(true);
            }
        }

        private static GameObject Popup(string name, params string[] terms)
        {
            var popup = Screen<BasePopupScreen>(name);
            foreach (var term in terms)
            {
                var label = Child(popup, term);
                label.AddComponent<Text>();
                label.AddComponent<Localize>().mTerm = term;
            }
            return popup;
        }
    }
}
