/*
 * Gives a level's overall number: levels counted before its mission plus its own level id.
 */
using Assets.Scripts.src.app.model;

namespace Assets.Scripts.src
{
  public static class Extensions
  {
    public static int GetLevelNumber(this TicTacToeGameLevelSetup setupLevel)
    {
      return GameModel.Instance.GetLevelsCountBeforeMission(setupLevel._Mission) + setupLevel._LevelDefinition._LevelId;
    }
  }
}
