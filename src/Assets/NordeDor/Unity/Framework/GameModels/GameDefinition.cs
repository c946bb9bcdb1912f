/*
 * Plain data for a game entry: numeric id, name and scene string.
 */
namespace Assets.NordeDor.Unity.Framework.GameModels
{
	public class GameDefinition
	{
		public int _Id;
		public string _Name;
		public string _Scene;

	}
}
