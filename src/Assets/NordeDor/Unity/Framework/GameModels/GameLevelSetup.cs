 


/*
 * Bundles the AI-play flag, mission number and level definition T for a level.
 */
namespace Assets.NordeDor.Unity.Framework.GameModels
{
	public class GameLevelSetup<T> where T : LevelDefBase
	{
		public bool _AiPlay;
		public int _Mission;
		public T _LevelDefinition;
 

	}
}
