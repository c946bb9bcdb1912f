/*
 * Drives one boost button. On enable, and unless _Static is set, it reads the remaining uses from
 * the saved boost counts. Each click spends one use by running _ButtonEvent, then writes the count
 * back and saves. When there is no action or no uses are left, a click opens the shop instead.
 * Update keeps the count label in step and shows "+" at zero.
 */
using Assets.Scripts.src.app.model;

namespace Assets.Scripts.src.app.ui.Boosts
{
    using Assets.NordeDor.Unity.Framework.Screen.engine;
    using Assets.NordeDor.Unity.Framework.UI;

    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class BoostButtonScript : MonoBehaviour
    {
        public BoostType _BoostType;

        public int _RemainingUses;

        public Text _BoostRemainingText;

        public Image _BoostIcon;

        public Image _GlowImage;

        public Image _NoUsesImage;

        public UnityAction _ButtonEvent;

        public bool _Static;

        public System.Func<bool> _ButtonConditionEvent;

        public ScreenItem _BackFromShopScreen;

        private void OnEnable()
        {
           if (!_Static)
           {
               // A _Static button keeps whatever count was set on it rather than reading the
               // model.
               _RemainingUses = GameModel.Instance._GameState._TicTacToeGameState._Boosts[_BoostType];
           }
        }

        public void ClickBoost()
        {
            if (_ButtonEvent != null && _RemainingUses > 0)
            {
                // A condition that returns false cancels the click without spending a use or
                // opening the shop.
                if (_ButtonConditionEvent != null && !_ButtonConditionEvent())
                {
                    return;
                }

                // The use is spent before the event runs, and the model is updated after it.
                _RemainingUses--;
                _ButtonEvent();
                GameModel.Instance._GameState._TicTacToeGameState._Boosts[_BoostType] = _RemainingUses;
                GameModel.Instance.Save();
            }
            else
            {
                // This branch is also taken when _ButtonEvent is null, even if uses remain.
                ScreenHolder.Instance.ShowScreen(ScreenIds.ShopScreen);
            }

        }

        public void PressedButton(bool pressed)
        {
            _NoUsesImage.gameObject.SetActive(pressed);
        }

       
       
        public void SetBoostSprites(Sprite icon, Sprite pressedIcon)
        {
            _BoostIcon.sprite = icon;
            // Needs a MultiImageButton on the same object with at least one pressed-sprite slot.
            GetComponent<MultiImageButton>()._PressedSwitchSprites[0] = pressedIcon;
        }

        public void Glow(bool glow)
        {
            _GlowImage.gameObject.SetActive(glow);
        }

        private void Update()
        {
            int currentCount;
            // The label is rewritten only when it holds a number or "+". Because "+" fails to
            // parse, currentCount is 0 and the label stays "+" until the uses rise above zero. A
            // label of "3" with 2 uses becomes "2", and 0 uses gives "+".
            if (int.TryParse(_BoostRemainingText.text, out currentCount) || _BoostRemainingText.text == "+")
            {
                if (currentCount != _RemainingUses)
                {
                    _BoostRemainingText.text = _RemainingUses.ToString();
                    if (_RemainingUses == 0)
                    {
                        _BoostRemainingText.text = "+";
                    }
                }
            }
        }
    }
}
