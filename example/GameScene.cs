// The scene Unity would load for this game, built in code: the objects whose Instance the game reads, wired as
// the scene file would wire them, and the prefab table (Resources paths) of the screens, popups and effects the
// game opens. Null serialized references are filled by Prefabs.Fill as Unity's serializer would.
using System;
using Assets.NordeDor.Unity.Framework.MonoBehaviours;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.UI;
using Assets.Scripts;
using Assets.Scripts.Screen;
using Assets.Scripts.src.app.model;
using Assets.Scripts.src.app.screens.popup;
using Assets.Scripts.src.app.ui;
using Assets.Scripts.src.game;
using Assets.Scripts.src.game.view;
using Assets.Line2D.Core;
using Line2D;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class GameScene
    {
        /// <summary>Builds the scene and runs its Awake/OnEnable, in the order of the scene file.</summary>
        public static void Build(bool logging)
        {
            // Prefab registration comes first because BuildGame and AddBoosts load "Prefabs/Tile"
            // and "Prefabs/BoostButton" while the scene is being built, so those paths must
            // already be in the table. BuildServices then activates ServerModel and RateUsMediator
            // before any root below exists.
            RegisterPrefabs();
            BuildServices();

            // Each root comes from NewRoot and starts inactive, so the components added to it
            // don't wake until the activation loop further down.
            var mainContext = NewRoot("MainContext");
            var context = mainContext.AddComponent<MainContext>();
            context.GoogleAnalyticsV4 = mainContext.AddComponent<GoogleAnalyticsV4>();
            // The caller's logging flag is set while MainContext is still inactive, so it is
            // already in place when the component wakes.
            context._LoggingEnabled = logging;

            var model = NewRoot("GameModel");
            model.AddComponent<GameModel>();

            var sprites = NewRoot("DynamicSpritesHolder");
            var holder = sprites.AddComponent<DynamicSpritesHolder>();
            // Each Art call gives one sprite per argument, in order, carrying only its name: here
            // _GameSymbols[0] is "Cross" and _GameSymbols[1] is "Circle".
            holder._GameSymbols = Art("Cross", "Circle");
            holder._PlayerIcons = Art("Icon0", "Icon1", "Icon2", "Icon3", "Icon4", "Icon5");
            holder._Stars = Art("StarOff", "StarOn");
            holder._SideStars = Art("SideStarOff", "SideStarOn");
            holder._MainStars = Art("MainStar0", "MainStar1", "MainStar2");
            holder._ButtonIcons = Art("Play", "Settings", "Close");
            holder._MiscSprites = Art("InspectorClose", "ScorePoint");

            var ads = NewRoot("GameContext");
            ads.AddComponent<AdsSignalDispatcher>();
            var showingAds = NewRoot("ScreenShowingAds");
            showingAds.AddComponent<ScreenShowingAds>();

            // The canvas is tagged MainCanvas and given a size of 540 by 960 just below, and
            // BuildGame hands this same RectTransform to the grid view as its reference size.
            var canvas = NewRoot("MainCanvas");
            canvas.tag = "MainCanvas";
            canvas.AddComponent<Canvas>();
            canvas.AddComponent<CanvasScalerCustom>();
            ((RectTransform)canvas.transform).sizeDelta = new Vector2(540, 960);

            // The canvas children are created in this order, so ScreenHolder comes after
            // EffectLayer, IndependentPopupHandler and InGameCore.
            Child(canvas, "EffectLayer").AddComponent<EffectLayer>();
            Child(canvas, "IndependentPopupHandler").AddComponent<IndependentPopupHandler>();
            BuildGame(canvas);
            var screens = Child(canvas, "ScreenHolder").AddComponent<ScreenHolder>();

            // Fill runs before the two assignments below, so what it fills does not decide them,
            // and the grid animator ends up null.
            foreach (var root in new[] { mainContext, model, sprites, ads, showingAds, canvas })
            {
                Prefabs.Fill(root);
            }
            // BuildMusicFader makes and activates its own root at once, while the onboarding
            // overlay becomes a child of the still inactive canvas. The array lists the fader
            // first and the onboarding second.
            screens._ScreenChangeCallbacks = new[] { BuildMusicFader(), AddOnBoarding(canvas) };
            // The true argument lets the search reach the grid view while the canvas is still
            // inactive.
            canvas.GetComponentInChildren<GridSpaceView>(true)._GridAnimator = null;

            // The activation order is not the fill order: MainContext is activated last, after the
            // model, the sprites, both ads objects and the whole canvas tree.
            foreach (var root in new[] { model, sprites, ads, showingAds, canvas, mainContext })
            {
                root.SetActive(true);
            }
            // The Bluetooth devices and their label echo are added only after the main roots are
            // active, and the scene-loaded event is raised last of all.
            BuildBluetooth();
            UnityEngine.SceneManagement.SceneManager.RaiseSceneLoaded("MainScene");
        }

        /// <summary>InGameCore with the grid view, its tile pool and the two winning lines.</summary>
        private static void BuildGame(GameObject canvas)
        {
            // InGameCore holds the grid view in _GridSpaceView, which Host.Tap and Host.Describe
            // read through InGameCore.Instace.
            var coreObject = Child(canvas, "InGameCore");
            var core = coreObject.AddComponent<InGameCore>();
            var grid = Child(coreObject, "Grid");
            grid.AddComponent<GridLayoutGroup>();
            var view = grid.AddComponent<GridSpaceView>();
            core._GridSpaceView = view;
            view._RefSize = (RectTransform)canvas.transform;
            // The pool's template is the tile that BuildTile builds under "Prefabs/Tile".
            view._Pool = Child(grid, "Pool").AddComponent<PoolFastGameObject>();
            view._Pool._TemplateObject = Resources.Load<GameObject>("Prefabs/Tile");
            // Each winning line gets its own child object, named after its colour.
            view.Line2DRed = Line(grid, "Line2DRed");
            view.Line2DBlue = Line(grid, "Line2DBlue");
        }

        private static Line2DRenderer Line(GameObject parent, string name)
        {
            // The animator sits beside the renderer on the same child, but only the renderer is
            // returned.
            var line = Child(parent, name);
            line.AddComponent<Line2DRendererAnimator>();
            return line.AddComponent<Line2DRenderer>();
        }

        private static void RegisterPrefabs()
        {
            // Each entry maps a Resources path or a ScreenIds screen id to its builder, and the
            // main screen's builder also adds the options panel through WithOptions.
            Prefabs.Register("Prefabs/Tile", BuildTile);
            RegisterBoostPrefabs();
            Prefabs.Register(ScreenIds.BaseAppScreen._ScreenId, () => WithOptions(Screen<MainScreen>("MainScreen")));
            Prefabs.Register(ScreenIds.GridSelectionScreen._ScreenId, () => Screen<GridSelectionScreen>("GridSelectionScreen"));
            Prefabs.Register(ScreenIds.DifficultySelectionScreen._ScreenId, () => Screen<DifficultySelectionScreen>("DifficultySelectionScreen"));
            Prefabs.Register(ScreenIds.GridScreen._ScreenId, () => GridScreen<GridScreen>("GridScreen"));
            Prefabs.Register(ScreenIds.MultiplayerGridScreen._ScreenId, () => GridScreen<MultiplayerGridScreen>("MultiplayerGridScreen"));
            Prefabs.Register(ScreenIds.GameOverPopup._ScreenId, () => Screen<GameOverPopupView>("GameOverPopup"));
            Prefabs.Register(ScreenIds.ExitGamePopup._ScreenId, () => Screen<ExitGamePopup>("ExitGamePopup"));
            Prefabs.Register(ScreenIds.TutorialPopup._ScreenId, () => Screen<TutorialPopup>("TutorialPopup"));
            RegisterShop();
            RegisterCampaign();
        }

        private static GameObject Screen<T>(string name) where T : Component
        {
            // Unlike NewRoot, this object starts active, and at first T is its only added
            // component.
            var screen = new GameObject(name);
            screen.AddComponent<T>();
            return screen;
        }

        /// <summary>A grid screen with its turn selector (the panels it shows are filled in as blank ones).</summary>
        private static GameObject GridScreen<T>(string name) where T : Assets.Scripts.src.app.screens.screen.BaseGridView
        {
            // Each grid screen gets its own selector symbol, and AddBoosts gives it its own boost
            // panel and boost effects.
            var screen = Screen<T>(name);
            screen.GetComponent<T>()._SelectorSymbol = Child(screen, "SelectorSymbol").AddComponent<TicTacToeSelectorSymbol>();
            AddBoosts(screen.GetComponent<T>());
            return screen;
        }

        /// <summary>A board tile: a Button, its background and the four animated symbol sprites.</summary>
        private static GameObject BuildTile()
        {
            // The Button is added when the tile is constructed, which lets Host.Tap press it
            // through GetComponent.
            var tile = new GameObject("Tile", typeof(Image), typeof(Button));
            var view = tile.AddComponent<TileView>();
            view._Backround = (RectTransform)Child(tile, "Background").transform;
            // Each symbol child gets its own Image, DynamicMaterial and SpriteSheet, and the out
            // parameter hands that material to the matching field.
            view._SpriteCross = Symbol(tile, "Cross", out view._DynamicMaterialCross);
            view._SpriteCircle = Symbol(tile, "Circle", out view._DynamicMaterialCircle);
            view._SpriteCrossFadeOut = Symbol(tile, "CrossFadeOut", out view._DynamicMaterialCrossFade);
            view._SpriteCircleFadeOut = Symbol(tile, "CircleFadeOut", out view._DynamicMaterialCircleFade);
            // The chained assignment puts one shared array into all six X fields and another into
            // all six O fields, so a change to an element through one field shows through the
            // other five.
            view._X1 = view._X2 = view._X3 = view._X1r = view._X2r = view._X3r = Art("X0", "X1", "X2");
            view._O1 = view._O2 = view._O3 = view._O1r = view._O2r = view._O3r = Art("O0", "O1", "O2");
            return tile;
        }

        private static SpriteSheet Symbol(GameObject tile, string name, out DynamicMaterial material)
        {
            var symbol = Child(tile, name);
            symbol.AddComponent<Image>();
            material = symbol.AddComponent<DynamicMaterial>();
            return symbol.AddComponent<SpriteSheet>();
        }

        private static Sprite[] Art(params string[] names)
        {
            // Sprites come back in argument order, and an empty call gives an empty array.
            return Array.ConvertAll(names, n => new Sprite { name = n });
        }

        private static GameObject NewRoot(string name)
        {
            var root = new GameObject(name);
            // Because the root starts inactive, components added to it later don't wake until
            // SetActive(true) is called.
            root.SetActive(false);
            return root;
        }

        private static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name);
            // Passing false keeps the child's local transform as created, so a localPosition set
            // later is relative to the parent. The child is also inactive in the hierarchy while
            // its parent is.
            child.transform.SetParent(parent.transform, false);
            return child;
        }
    }
}
