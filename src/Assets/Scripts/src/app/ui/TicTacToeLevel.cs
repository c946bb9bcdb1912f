/*
 * Sets the look of a level button every frame from its inherited _Level state. A locked level
 * shows only the lock panel. A level that is unlocked but not completed shows the selected star
 * and a dark title and is scaled up to 1.2. A completed level shows the unlocked star and a light
 * title and goes back to the scale captured in Start.
 */
using Assets.Main.src.app.components;
using Assets.NordeDor.Unity.Framework;
using Assets.Scripts.src.game.def;
using Assets.NordeDor.Unity.Framework.MonoBehaviours;

using UnityEngine;

namespace Assets.Scripts.src.app.ui
{
    public class TicTacToeLevel : MonoLevel<LevelDefVO>
    {

        public GameObject _SelectedStar;

        public GameObject _UnlockedStar;

        Vector3 m_BaseScale;
        void Start()
        {
            // Recorded once so that completed levels can return to their starting scale after
            // being enlarged.
            m_BaseScale = transform.localScale;

        }


        void Update()
        {

            // Runs every frame, so changes to _Level show up without any explicit refresh call.
            if (_Level._IsLocked)
            {
               
                _UnlockedStar.Deactivate();
                _LevelTitle.gameObject.Deactivate();
                _SelectedStar.Deactivate();
                _LockedPanel.Activate();
            }
            else if (!_Level._Completed)
            {
                
                _LockedPanel.Deactivate();
                _UnlockedStar.Deactivate();
                _SelectedStar.Activate();
                _LevelTitle.gameObject.Activate();
                _LevelTitle.color = ColorHelper.HexToColor("#203051FF");
                transform.localScale = new Vector3(1.2f, 1.2f);
            }
            else
            {
                _UnlockedStar.Activate();
                _LevelTitle.gameObject.Activate();
                _LevelTitle.color = ColorHelper.HexToColor("#99C7EEFF");
                _SelectedStar.Deactivate();
                _LockedPanel.Deactivate();
                transform.localScale = m_BaseScale;

            }
        }


    }
}
