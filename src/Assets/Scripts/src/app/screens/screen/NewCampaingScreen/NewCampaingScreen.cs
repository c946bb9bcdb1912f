using System.Linq;
using Assets.Scripts.src.app.model;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;

namespace Assets.Scripts.src.app.screens.screen.NewCampaingScreen
{
    /// <summary>
    /// The campaign map: its missions send the clicked level here (their _CallbackMethod is LevelClicked),
    /// and the level popup shows it.
    /// </summary>
    public class NewCampaingScreen : FadeableGenericBackScreenView
    {
        public LevelPopupScript _LevelPopup;

        public void LevelClicked(TicTacToeGameLevelSetup level)
        {
            var levelStats = GameModel.Instance._GameState._TicTacToeGameState._MissionStats
                .First(x => x._ID == level._Mission)._Levels.First(x => x.ID == level._LevelDefinition._LevelId);

            _LevelPopup.SetDefinitions(level.GetLevelNumber(), level._LevelDefinition);
            _LevelPopup.SetWins(level._LevelDefinition._WinsRequired, levelStats._Completed);
            _LevelPopup.SetStars(levelStats._Stars);
            _LevelPopup.Display(level._Position.Value);
        }
    }
}
