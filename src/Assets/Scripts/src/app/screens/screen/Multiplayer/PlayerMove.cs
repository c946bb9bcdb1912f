/*
 * Plain holder for one move: board coordinates and the symbol type placed there.
 */
namespace Assets.Scripts.src.app.screens.screen.Multiplayer
{
	public class PlayerMove
	{
		public int _X;
		public int _Y;
		public int _Type;

	}
}
