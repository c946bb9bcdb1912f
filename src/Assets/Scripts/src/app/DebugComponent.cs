/*
 * Shows two on-screen debug texts that any code can update through static fields while DebugMode
 * is on. Start hides the texts and turns the component off when debug mode is off, which also
 * stops Update.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.src.app
{
    public class DebugComponent : MonoBehaviour
    {
        public static bool DebugMode = false;

        public static string _infoMessage = "Debug note";
        public static string _infoMessage2 = "Debug note2";

        public Text _DebugInfo;
        public Text _DebugInfo2;

        // Use this for initialization
        void Start()
        {
            _DebugInfo.gameObject.SetActive(DebugMode);
            _DebugInfo2.gameObject.SetActive(DebugMode);

            // DebugMode is read only here, so turning it on later does not bring back a component
            // started without it.
            enabled = DebugMode;
        }

        private void Update()
        {
            if (DebugMode)
            {
                _DebugInfo.text = _infoMessage;
                _DebugInfo2.text = _infoMessage2;
            }
        }
	
        /// <summary>
        /// Number 1 sets the first message, and any other number sets the second.
        /// </summary>
        public static void SetMesaage(int number, string msg)
        {
            if (number == 1)
            {
                _infoMessage = msg;
            }
            else
            {
                _infoMessage2 = msg;
            }
        }
    }
}
