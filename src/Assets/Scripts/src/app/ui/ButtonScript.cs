/*
 * Adds click listeners to the assigned _MyButton or, when none is assigned, to the Button on this
 * GameObject.
 */
using Assets.NordeDor.Unity.Framework.Screen.engine;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.src.app.ui
{
    public class ButtonScript : MonoBehaviour
    {
        public Button _MyButton;

        public void AddListener(UnityAction action)
        {
            if (_MyButton != null)
            {
                _MyButton.onClick.AddListener(action);
            }
            else
            {
                GetComponent<Button>().onClick.AddListener(action);
            }
        }
    }
}
