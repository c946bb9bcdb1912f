namespace Assets.Scripts.src.game.view
{
	/// <summary>
	/// Serialization of tile state
	/// </summary>
	public class TileState
	{
		public int _X;
		public int _Y;
		public int _Type;
		public bool _IsWining;
	}
}
