/*
 * Wraps one row of a drop-down: pressing its button sends a CLICK signal carrying this item, and
 * Select shows or hides its check mark.
 */
using DG.Tweening;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.src.app.ui
{
    public class DropDownItem : MonoBehaviour
    {
        public GameObject _Mark;
        public Text _Text;
        public Button _DropButton;

        public Signal<DropDownItem> CLICK = new Signal<DropDownItem>();

        void Awake()
        {
            _DropButton.onClick.AddListener(() =>
            {
                CLICK.Dispatch(this);
            });
        }

        public void Select(bool select)
        {
            _Mark.SetActive(select);
        }
    }
}
