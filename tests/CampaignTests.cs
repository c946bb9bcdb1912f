using System.Linq;
using System.Reflection;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.Scripts.src.app.model;
using Assets.Scripts.src.app.screens.screen;
using Assets.Scripts.src.app.ui;
using Assets.Scripts.src.game;
using Assets.Scripts.src.game.ai;
using Assets.Scripts.src.game.def;
using Tests.Support;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The campaign map opened from the main screen, its missions and levels, and a level played from its popup.</summary>
    public class CampaignTests
    {
        [Fact]
        public void TheMapShowsMissionsLevelsStarsAndLocksAndALevelPlaysWithItsDefinition()
        {
            TestGame.Start();
            var stats = GameModel.Instance._GameState._TicTacToeGameState._MissionStats;
            stats[0]._Levels.ForEach(l => { l._IsLocked = false; l._Completed = true; l._Stars = 3; });
            stats[0]._Levels[1]._Stars = 2;
            stats[1]._IsLocked = false;
            stats[1]._Levels.Take(3).ToList().ForEach(l => l._IsLocked = false);
            TestGame.Run("click MainScreen.CampaignClick", "wait 1");
            Assert.Equal(ScreenIds.NewCampaignScreen._ScreenId, TestGame.Screen);

            var missions = Object.FindObjectsOfType<TicTacToeMission>().OrderBy(m => m._MisionId).ToList();
            Assert.Equal(GameSettings._TicTacToeMissionLevels.Keys.Select(m => m._MissionTitle), missions.Select(m => m._Title.text));
            Assert.Equal(new[] { false, false, true }, missions.Take(3).Select(m => m._LockedPanel.activeSelf));
            Assert.Empty(Levels(missions[2]));
            Assert.Equal(new[] { "starOn", "starOn", "starOn" }, Stars(Levels(missions[0])[0]));
            Assert.Equal(new[] { "starOn", "starOn", "starOff" }, Stars(Levels(missions[0])[1]));
            var levels = Levels(missions[1]);
            Assert.Equal(5, levels.Length);
            Assert.True(levels[2]._SelectedStar.activeSelf);
            Assert.Equal(new[] { false, false, false, true, true }, levels.Select(l => l._LockedPanel.activeSelf));

            missions[1].LevelClick(levels[3]);
            Assert.Null(GameModel.Instance._GameState._TicTacToeGameState._PlayLevel);
            missions[1].LevelClick(levels[2]);
            TestGame.Run("click LevelPopupScript.PlayLevel", "wait 2", "back");
            Assert.Equal(ScreenIds.CampaignGridScreen._ScreenId, TestGame.Screen);
            Assert.Equal(4, TestGame.Board().GetLength(0));
            Assert.Equal(3, InGameCore.Instace._GameLogic._SymbolToWin);
            var grid = TestGame.Active<GridScreen>();
            Assert.Equal(Difficulty.Easy, Field<Difficulty>(grid, "m_BaseDiff"));
            Assert.Equal(5, Field<int>(grid, "m_RewardFromLevel"));
        }

        private static TicTacToeLevel[] Levels(TicTacToeMission mission)
        {
            return mission.GetComponentsInChildren<TicTacToeLevel>().OrderBy(l => l._Id).ToArray();
        }

        private static string[] Stars(TicTacToeLevel level)
        {
            return level.transform.Find("Stars").GetComponentsInChildren<Image>(true).Select(i => i.sprite.name).ToArray();
        }

        private static T Field<T>(BaseGridView grid, string name)
        {
            return (T)typeof(BaseGridView).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(grid);
        }
    }
}
