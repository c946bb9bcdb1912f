/*
 * Shows an on/off switch: SetState records the state, moves the toggle knob to the matching
 * anchor, either tweened over 0.1 seconds or at once, and swaps the knob and background sprites to
 * match.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Assets.NordeDor.Unity.Framework;

namespace Assets.Scripts.src.app.ui
{
	public class ToggleButtonSelvania : MonoBehaviour {

	    public const Boolean STATE_ON = true;
        public const Boolean STATE_OFF = false;

        public Image        _Toggle;
        public GameObject   _TogglePositionOn;
        public GameObject   _TogglePositionOff;

        public Image        _Background;
        public Sprite[]     _ToggleSpriteSwap;
        public Sprite[]     _BackgroundSpriteSwap;

        public Boolean      _state;

        public void SetState(Boolean state, Boolean animationEnabeld = true)
        {
            _state = state;

            if (state)
            {
                // Without animation the position is set within this call, so code that reads it
                // afterwards sees the final spot.
                if(animationEnabeld)
                    _Toggle.transform.DOMove(_TogglePositionOn.transform.position, 0.1f);
                else
                    _Toggle.transform.position = _TogglePositionOn.transform.position;

                SpriteSwap(true);
            }

            if (!state)
            {
                if (animationEnabeld)
                    _Toggle.transform.DOMove(_TogglePositionOff.transform.position, 0.1f);
                else
                    _Toggle.transform.position = _TogglePositionOff.transform.position;
                SpriteSwap(false);
            }
        }

        private void SpriteSwap(Boolean on)
        {
            // Each sprite pair is used only when it has exactly two entries, index 0 for on and
            // index 1 for off; any other length leaves that sprite unchanged.
            if (_ToggleSpriteSwap.Length == 2)
            {
                _Toggle.sprite = on ? _ToggleSpriteSwap[0] : _ToggleSpriteSwap[1];
            }
            if (_BackgroundSpriteSwap.Length == 2)
            {
                _Background.sprite = on ? _BackgroundSpriteSwap[0] : _BackgroundSpriteSwap[1];
            }
        }
	}
}
