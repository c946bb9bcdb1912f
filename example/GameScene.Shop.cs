// The shop screen (ScreenIds.ShopScreen, opened by a boost button whose boost has run out). Its class is not in the
// game, so the prefab is the base screen class with the panel it shows: the daily bonus, three shuffled boxes
// (Box1..Box3) holding the daily rewards, and the stars effect that bursts when a box is picked.
using Assets.NordeDor.Unity.Framework.MonoBehaviours;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using Assets.Scripts.src.app.model;
using Assets.Scripts.src.app.screens.screen.ShopScreen;
using Assets.Scripts.src.app.ui.Boosts;
using UnityEngine;

namespace Example
{
    public static partial class GameScene
    {
        private static void RegisterShop()
        {
            Prefabs.Register(ScreenIds.ShopScreen._ScreenId, BuildShopScreen);
            Prefabs.Register("Prefabs/StarsEfect", () => new GameObject("StarsEfect", typeof(ParticleSystem), typeof(Renderer)));
        }

        private static GameObject BuildShopScreen()
        {
            var screen = Screen<FadeableGenericBackScreenView>("ShopScreen");
            var panel = Child(screen, "DailyBonusPanel");
            var daily = panel.AddComponent<DailyBonusPanelScript>();
            daily._ShufflePanel = panel.AddComponent<ShufflePanel>();
            daily._BonusItems = new ShuffleItemScript[3];
            daily._ShufflePanel._ShuffleObjects = new Transform[3];
            daily._DailyRewards = new[] { Bonus(BoostType.Rewind, 3), Bonus(BoostType.Inspector, 2), Bonus(BoostType.BlackOut, 1) };
            for (var i = 0; i < 3; i++)
            {
                var box = Child(panel, "Box" + (i + 1));
                box.transform.localPosition = new Vector3(150 * (i - 1), 0);
                daily._BonusItems[i] = box.AddComponent<ShuffleItemScript>();
                daily._ShufflePanel._ShuffleObjects[i] = box.transform;
            }
            return screen;
        }

        private static BoostBonus Bonus(BoostType type, int value)
        {
            return new BoostBonus { _BonusType = type, _Value = value };
        }
    }
}
