// The campaign: its map screen (ScreenIds.NewCampaignScreen, NewCampaingScreen) and the grid a level is played on
// (ScreenIds.CampaignGridScreen, CampaignGridScreen). The map shows the mission scroller, one mission (Mission1..)
// per mission of GameSettings with its constellation and a level position per level (the levels, Level-1.., are
// instantiated from the level prefab), the level popup and the particles that follow the constellation line; each
// mission sends its clicked level to the map screen's LevelClicked.
using System.Linq;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.UI.ParticleEffects;
using Assets.Scripts.src.app.screens.screen.NewCampaingScreen;
using Assets.Scripts.src.app.ui;
using Assets.Scripts.src.app.ui.scroller;
using Assets.Scripts.src.game.def;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class GameScene
    {
        private static void RegisterCampaign()
        {
            Prefabs.Register(ScreenIds.NewCampaignScreen._ScreenId, BuildCampaignScreen);
            Prefabs.Register(ScreenIds.CampaignGridScreen._ScreenId, () => GridScreen<CampaignGridScreen>("CampaignGridScreen"));
        }

        private static GameObject BuildCampaignScreen()
        {
            var screen = Screen<NewCampaingScreen>("NewCampaingScreen");
            var scroller = Child(screen, "Scroller");
            var missions = scroller.AddComponent<TicTacToeMissionScroller>();
            var level = BuildCampaignLevel();
            foreach (var mission in GameSettings._TicTacToeMissionLevels)
            {
                var missionObject = Child(scroller, "Mission" + mission.Key._ID);
                missionObject.transform.localPosition = new Vector3(540 * (mission.Key._ID - 1), 0);
                var view = missionObject.AddComponent<TicTacToeMission>();
                view._MisionId = mission.Key._ID;
                missions._ActiveMission = missions._ActiveMission ?? view;
                view._LevelPrefab = level;
                view._CallBackHolder = screen.transform;
                view._CallbackMethod = "LevelClicked";
                view._LevelsPanel = Child(missionObject, "Levels").transform;
                view._LevelPositions = mission.Value.Select((l, i) => Child(missionObject, "Position" + (i + 1))).Select((p, i) =>
                {
                    p.AddComponent<ConstelationLevelPosition>();
                    p.transform.localPosition = new Vector3(80 * (i % 5) - 160, 120 * (i / 5) - 240);
                    return (RectTransform)p.transform;
                }).ToArray();
            }
            var particles = Child(screen, "LineParticles");
            particles.tag = "LineParticles";
            particles.AddComponent<ParticlesLinesEffectScript>();
            var popup = Child(screen, "LevelPopup").AddComponent<LevelPopupScript>();
            popup.transform.localScale = Vector3.zero;
            screen.GetComponent<NewCampaingScreen>()._LevelPopup = popup;
            return screen;
        }

        /// <summary>A level of the map: its look (title, lock, stars "Stars/FirstStar.." as MonoMission finds them)
        /// and the collider that its click (SaveMouseDown) comes through.</summary>
        private static GameObject BuildCampaignLevel()
        {
            var level = new GameObject("Level", typeof(BoxCollider2D));
            var view = level.AddComponent<TicTacToeLevel>();
            view._StarsPanel = Child(level, "Stars");
            foreach (var star in new[] { "FirstStar", "SecondStar", "ThirdStar" })
            {
                Child(view._StarsPanel, star).AddComponent<Image>();
            }
            view._SaveMouseDown = level.AddComponent<Assets.Main.src.app.utils.SaveMouseDown>();
            Prefabs.Fill(level);
            return level;
        }
    }
}
