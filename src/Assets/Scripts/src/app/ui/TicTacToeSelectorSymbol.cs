/*
 * Shows whose turn it is in a match by moving a selector symbol between the player and opponent
 * anchors, recoloring it and crossfading the two side images. Two radial fills are tweened into
 * private fields and copied to the images every frame in Update. SetPlayerSymbol fixes which
 * symbol belongs to the player, and Select then plays a turn animation whenever the selected
 * symbol changes.
 */
using Assets.External_Assets.DORDELIX;
using strange.extensions.signal.impl;
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Assets.Scripts.src.game;
using Assets.Scripts.src.game.ai;

namespace Assets.Scripts.src.app.ui
{
	public class TicTacToeSelectorSymbol : SelectorSymbol {

        public MonoGraphic _SelectorSymbol;
        public Image _SelectorSymbolImage;
        public Image _SelectorSymbol1;
        public Image _SelectorSymbol2;

        public Transform _PlayerPosition;
        public Transform _OponentPosition;

        public Color _PlayerColor;
        public Color _OponentColor;

        /// <summary>
        /// Tween targets for the two fills; DOTween writes them and Update copies them, so the
        /// images change only while this component is updating.
        /// </summary>
        private float _Fill1;
        private float _Fill2;
        public float _AnimationTime = 0.7f;

        public void Update()
        {
            _SelectorSymbol1.fillAmount = _Fill1;
            _SelectorSymbol2.fillAmount = _Fill2;
        }

        public void InitTurn(Boolean player)
        {
            if (player)
            {
                _SelectorSymbol.color = _SelectorSymbolImage.color = _PlayerColor;
                _SelectorSymbol.transform.localPosition = _PlayerPosition.localPosition;
                _ImagePlayer.DOFade(0.7f, 0.5f);
                _ImageOponent.DOFade(0, 0.5f);

                _SelectorSymbol1.fillOrigin = 0;
                // Fills the player's side from empty to full over _AnimationTime and leaves the
                // opponent fill as it was.
                DOTween.To(x => { _Fill1 = x;}, 0f, 1, _AnimationTime);
                
            }
            else 
            {
                _SelectorSymbol.color = _SelectorSymbolImage.color = _OponentColor;
                _SelectorSymbol.transform.localPosition = _OponentPosition.localPosition;
                _ImagePlayer.DOFade(0, 0.5f);
                _ImageOponent.DOFade(0.7f, 0.5f);


                _SelectorSymbol2.fillOrigin = 0;
                DOTween.To(x => { _Fill2 = x; }, 0f, 1, _AnimationTime);
            }
        }

        public void PlayerTurnChage(Boolean player)
        {
            if (player)
            {
                _SelectorSymbol.DOColor(_PlayerColor, _AnimationTime);
                _SelectorSymbolImage.DOColor(_PlayerColor, _AnimationTime);
                // Only X is tweened, so the symbol keeps its current vertical position.
                _SelectorSymbol.transform.DOLocalMoveX(_PlayerPosition.localPosition.x, _AnimationTime);
                _ImagePlayer.DOFade(0.7f, 0.5f);
                _ImageOponent.DOFade(0, 0.5f);

                _SelectorSymbol1.fillOrigin = 0;
                DOTween.To(x => { _Fill1 = x; }, 0f, 1, _AnimationTime);

                // Flipping fillOrigin to 1 makes the outgoing side drain from the opposite end,
                // and it empties in half the time the incoming side takes to fill, e.g. 0.35 s
                // against 0.7 s with the default.
                _SelectorSymbol2.fillOrigin = 1;
                DOTween.To(x => { _Fill2 = x; }, 1f, 0, _AnimationTime / 2);
            }
            else
            {
                _SelectorSymbol.DOColor(_OponentColor, _AnimationTime);
                _SelectorSymbolImage.DOColor(_OponentColor, _AnimationTime);
                _SelectorSymbol.transform.DOLocalMoveX(_OponentPosition.localPosition.x, _AnimationTime);
                _ImagePlayer.DOFade(0, 0.5f);
                _ImageOponent.DOFade(0.7f, 0.5f);
                _SelectorSymbol1.fillOrigin = 1;
                DOTween.To(x => { _Fill1 = x; }, 1f, 0, _AnimationTime / 2);


                _SelectorSymbol2.fillOrigin = 0;
                DOTween.To(x => { _Fill2 = x; }, 0f, 1, _AnimationTime);
            }
        }
		/// <summary>
		/// This selector symbol allows us to change betwwen two game symbols .e.g X and O
		/// </summary>
		public override void Select(int type)
		{
            // Selecting the same type again is ignored, so the turn animation is not restarted.
            if(m_selectedType != type)
            {
                m_selectedType = type;
                // The turn belongs to the player when the selected type equals m_playerType.
                PlayerTurnChage(m_selectedType == m_playerType);
            }
		}
        /// <summary>
        /// Changes the symbol to that of the player
        /// </summary>
        /// <param name="type"></param>
        public override void SetPlayerSymbol(Int32 type)
        {
            m_playerType = type;
            if (type == Tile.TYPE_CIRCLE)
            {
                // A circle player keeps the default orientation; any other symbol mirrors the
                // whole selector 180 degrees around Y.
                transform.localEulerAngles = Vector3.zero;
                _SelectorSymbol.color = _PlayerColor;
                _SelectorSymbolImage.color = _PlayerColor;
            }
            else
            {
                _SelectorSymbol.color = _OponentColor;
                 _SelectorSymbolImage.color = _OponentColor;
                transform.localEulerAngles = new Vector3(0, 180, 0);
                // For a non-circle type, m_playerType holds the result of
                // BoardHelper.ReverseSymbol instead of the given type, and Select compares against
                // that stored value.
                m_playerType = BoardHelper.ReverseSymbol(type);
            }
        }
        public override void SetPlayerSymbol(Int32 type, Boolean initTrun)
        {
            // The symbol is set before InitTurn so colors and orientation are in place before the
            // first turn animation starts.
            SetPlayerSymbol(type);
            InitTurn(initTrun);
        }
	}
}
