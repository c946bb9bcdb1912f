/*
 * Scene component that creates the game engine and turn logic in Awake, publishes itself through
 * the static Instace field, and then deactivates its own GameObject until something else activates
 * it.
 */
using Assets.Scripts.src.game.view;
using UnityEngine;

namespace Assets.Scripts.src.game
{
    public class InGameCore : MonoBehaviour
    {
        public GridSpaceView _GridSpaceView;

        public GameEngine _GameEngine;
        public GameModelTicTacToeLogic _GameLogic;

        public static InGameCore Instace;

        public InGameCore()
        {
        }

        void Awake()
        {
            Instace = this;
            _GameEngine = new GameEngine();
            _GameLogic = new GameModelTicTacToeLogic();
            this.gameObject.SetActive(false);
        }
    }
}
