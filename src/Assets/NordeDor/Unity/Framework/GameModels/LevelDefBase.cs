/*
 * Base level definition with an id and a win reward, used to constrain GameLevelSetup.
 */
namespace Assets.NordeDor.Unity.Framework.GameModels
{
	public class LevelDefBase
	{
		public int _LevelId { get; set; }
		public int _RewardForWin { get; set; }
	}
}
