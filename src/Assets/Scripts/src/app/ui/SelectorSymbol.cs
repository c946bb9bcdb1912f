/*
 * Abstract base for symbol pickers. It stores the selected type and the player's type and shows
 * the player's sprite and the opponent's sprite. Types are 1-based indices into _Sprites.
 */
using Assets.External_Assets.DORDELIX;
using Assets.Scripts.src.game.ai;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.src.app.ui
{
    public abstract class SelectorSymbol : MonoBehaviour
    {
        protected int m_selectedType;
        protected int m_playerType;
        public Sprite[] _Sprites;

        public MonoGraphic _ImagePlayer;
        public MonoGraphic _ImageOponent;



        void Star()
        {

        }

        public virtual void Select(int type)
        {
            m_selectedType = type;

        }

        public virtual void SetPlayerSymbol(int type)
        {
            m_playerType = type;
            // With no sprites assigned, only the type is stored; otherwise type 1 uses
            // _Sprites[0], and the opponent uses the sprite for BoardHelper.ReverseSymbol(type).
            if (_Sprites.Length > 0)
            {
                _ImagePlayer.sprite = _Sprites[type - 1];
                _ImageOponent.sprite = _Sprites[BoardHelper.ReverseSymbol(type) - 1];
            }
        }
        public abstract void SetPlayerSymbol(int type, bool initPlayer);
    }
}
