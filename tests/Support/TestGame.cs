// Starts the game through the host (example/) as a player would, on a fresh save folder, and reads what the
// screen shows. Tests share the engine's static state, so they run one at a time.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets.Main.src.app.utils.timeoutManager;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.Scripts.src.app.model;
using Assets.Scripts.src.game;
using DG.Tweening;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests.Support
{
    public static class TestGame
    {
        public static string NewDataFolder()
        {
            return Path.Combine(Path.GetTempPath(), "ttt-tests", Guid.NewGuid().ToString("N"));
        }

        /// <summary>A fresh start of the game (a new player unless dataFolder holds a save), on its main screen;
        /// past the onboarding unless onBoarding.</summary>
        public static void Start(string dataFolder = null, bool onBoarding = false)
        {
            Reset();
            Application.persistentDataPath = dataFolder ?? NewDataFolder();
            GameScene.Build(false);
            if (!onBoarding) GameModel.Instance._GameState._OnBoarding = false;
            EngineLoop.RunFor(1f, Host.FrameTime);
        }

        /// <summary>Forgets the previous run: its scene, tweens, pending timeouts and the game's singletons.</summary>
        public static void Reset()
        {
            EngineLoop.Reset();
            DOTween.KillAll();
            typeof(I2.Loc.LocalizationManager).GetField("s_Languages", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            var engine = typeof(TimeoutSingleton).GetField("m_Engine", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            ((System.Collections.IList)engine.GetType().GetField("m_Elements", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(engine)).Clear();
            foreach (var type in typeof(InGameCore).Assembly.GetTypes())
            {
                foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(f => f.FieldType == type && !f.IsInitOnly && !f.IsLiteral))
                {
                    field.SetValue(null, null);
                }
            }
        }

        public static void Run(params string[] commands)
        {
            foreach (var command in commands)
            {
                Host.Execute(command);
            }
        }

        public static string Screen
        {
            get { return ScreenHolder.Instance._CurrentScreenItem._ScreenId; }
        }

        /// <summary>The top popup, else the current screen.</summary>
        public static string Top
        {
            get { return ScreenHolder.Instance.GetCurrentOpenedScreen()._ScreenId; }
        }

        public static T Active<T>() where T : MonoBehaviour
        {
            return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.isActiveAndEnabled);
        }

        /// <summary>The board as the tiles show it: [x, y] = Tile.TYPE_*.</summary>
        public static int[,] Board()
        {
            var grid = InGameCore.Instace._GridSpaceView;
            var board = new int[grid._Width, grid._Height];
            foreach (var tile in grid._Grid)
            {
                board[tile._X, tile._Y] = tile._Type;
            }
            return board;
        }

        public static int Count(int type)
        {
            return Board().Cast<int>().Count(t => t == type);
        }

        /// <summary>Opens a single-player game: board size, difficulty button (0 easy, 1 medium, 2 hard).</summary>
        public static void StartSinglePlayer(int size, int difficulty)
        {
            Run("click MainScreen.SingleplayerClick", "wait 1", "click GridSelectionScreen.SelectGrid " + size, "wait 1",
                "click DifficultySelectionScreen.SelectDifficulty " + difficulty, "wait 2");
            if (Top == ScreenIds.TutorialPopup._ScreenId)
            {
                Run("back", "wait 0.5");
            }
        }
    }
}
