using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.src.app.ui
{
    /// <summary>
    /// Use in Toggle button ( a button that can perform two different actions all depending on state )
    /// e.g. Show/Hide, Enable/Disable, Open/Close
    /// </summary>
    public class ToggleButton : MonoBehaviour {

        public Sprite FirstSprite;
        public Sprite SecondSprite;

        private bool _firstStateActive = true;

        /// <summary>
        /// Swtich state - if first state is active swtich to second, or from second to first
        /// </summary>
        public void SwitchState()
        {
            _firstStateActive = !_firstStateActive;

            if (_firstStateActive)
            {
                gameObject.GetComponent<Image>().sprite = FirstSprite;
            }
            else
            {
                gameObject.GetComponent<Image>().sprite = SecondSprite;
            }
        }

        public void SetIsFirstStateActive(bool isFirstStateActive)
        {
            if (isFirstStateActive)
            {
                _firstStateActive = true;
                gameObject.GetComponent<Image>().sprite = FirstSprite;
            }
            else
            {
                _firstStateActive = false;
                gameObject.GetComponent<Image>().sprite = SecondSprite;
            }
        }

    }
}
