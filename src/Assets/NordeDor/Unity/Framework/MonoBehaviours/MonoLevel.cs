/*
 * Per-level button view for a mission map, generic over the level definition type. Every frame it
 * toggles the lock panel, title and stars from the Level model that MonoMission assigns.
 */
using UnityEngine;
using UnityEngine.UI;

using Assets.NordeDor.Unity.Framework.GameModels;
using Assets.Main.src.app.utils;


namespace Assets.NordeDor.Unity.Framework.MonoBehaviours
{
    public class MonoLevel<T> : MonoBehaviour where T : LevelDefBase
    {
        public int _Id;
        public Level _Level;
        public Button _LevelButton;
        public GameObject _LockedPanel;
        public GameObject _StarsPanel;
        public Text _LevelTitle;

        public T _LevelDefinition;

        public SaveMouseDown _SaveMouseDown;

        /// <summary>
        /// Runs every frame and needs _Level assigned beforehand, or it throws on the first access.
        /// </summary>
        void Update()
        {
            if (_Level._IsLocked)
            {
                _LockedPanel.Activate();
                _LevelTitle.gameObject.Deactivate();
                _StarsPanel.Deactivate();
            }
            else
            {
                _LockedPanel.Deactivate();
                _LevelTitle.gameObject.Activate();
                _StarsPanel.Activate();
                    
            }
            // This check runs last, so the stars panel follows _Completed alone. For example, a
            // locked but completed level shows its stars next to the lock panel.
            if (_Level._Completed)
            {
                _StarsPanel.Activate();
                
            }
            else
            {
                _StarsPanel.Deactivate();
            }
        }
    }
}
