/*
 * Builds a drop-down menu from the _Items strings by cloning _ItemTemplate under Body, one row per
 * string. The selected index is then kept in step with the title text and the check marks.
 * Clicking the head button opens the menu or closes it again. Choosing a row selects that row,
 * closes the menu and sends CHANGE_INDEX. Update also closes the menu on any mouse release that
 * comes more than 0.2 seconds after it was opened.
 */
using Assets.NordeDor.Unity.Framework.MonoBehaviours;
using strange.extensions.signal.impl;
using System.Linq;
using DG.Tweening;
using Assets.NordeDor.Unity.Framework;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.src.app.ui
{
    public class DropDownList : MonoBehaviour
    {
        public Signal<int> CHANGE_INDEX = new Signal<int>();

        public string[] _Items;
        public DropDownItem _ItemTemplate;
        public Text _Tittle;
        public Button _HeadButton;
        public GameObject Body;
        DropDownItem m_LastSelected = null;

        bool m_Opened = false;
        float m_OpenTime = 0;

        public int _DefaultIndex = 0;
        public int _IndexSelected = 0;

        DropDownItem[] m_dropItems;
        bool m_initialised = false;
        /// <summary>
        /// Negative indices are ignored, including the -1 that GetIndex returns for an unknown
        /// item. Indices past the end select the last item, so with 3 items, SelectIndex(7) selects
        /// index 2. Builds the items on demand if this runs before Awake.
        /// </summary>
        public void SelectIndex(int index)
        {
            if (index < 0)
            {
                return;
            }
            if (m_LastSelected != null)
            {
                m_LastSelected.Select(false);
            }
            if (index >= _Items.Length)
            {
                index = _Items.Length - 1;
            }
            if (!m_initialised)
            {
                Init();
            }
            m_dropItems[index].Select(true);
            _Tittle.text = m_dropItems[index]._Text.text;
            m_LastSelected = m_dropItems[index];
            _IndexSelected = index;
        }

        public void Open()
        {
            if (m_Opened)
            {
                Close();
            }
            else
            {

                // Starts the body squashed to 0.1 in Y and tweens it to full height over 0.2
                // seconds.
                Body.transform.localScale = new Vector3(1, 0.1f);
                Body.transform.DOScaleY(1, 0.2f);
                Body.SetActive(true);
      
         
                m_Opened = true;
            }
        }

        public void Close()
        {
            Body.SetActive(false);
            m_Opened = false;

        }

        /// <summary>
        /// Only the upper bound is checked here.
        /// </summary>
        public void Hideitem(int index)
        {
            if(index < m_dropItems.Length)
            {
                m_dropItems[index].gameObject.Deactivate();
            }
        }
        public void ShowItem(int index)
        {
            if (index < m_dropItems.Length)
            {
                m_dropItems[index].gameObject.Activate();
            }
        }
          

        void Awake()
        {
            if (!m_initialised)
            {
                Init();
            }
        }

        /// <summary>
        /// m_initialised is set before SelectIndex runs; otherwise SelectIndex would call Init
        /// again.
        /// </summary>
        void Init()
        {
            m_dropItems = new DropDownItem[_Items.Length];
            for (int i = 0; i < _Items.Length; ++i)
            {
                DropDownItem item = Instantiate(_ItemTemplate, Body.transform);
                item._Text.text = _Items[i];
                item.CLICK.AddListener(ClickOnItem);
                item.Select(false);
                m_dropItems[i] = item;
                ShowItem(i);
            }


            _HeadButton.onClick.AddListener(() =>
            {
                // The open time lets Update ignore the release of this same click, which would
                // otherwise close the menu at once.
                m_OpenTime = Time.unscaledTime;
                Open();
            });
            Close();
            m_initialised = true;
            SelectIndex(_DefaultIndex);
        }


        void ClickOnItem(DropDownItem drop)
        {

            SelectIndex(GetIndex(drop));
            Close();
            CHANGE_INDEX.Dispatch(_IndexSelected);
     
            // The click sound is taken from the head button and played only if that button has a
            // SoundEffect.
            SoundEffect effect = _HeadButton.GetComponent<SoundEffect>();
            if (effect)
            {
                effect.Play();
            }


        }

        int GetIndex(DropDownItem drop)
        {

            for (int i = 0; i < _Items.Length; ++i)
            {
                if (m_dropItems[i] == drop)
                {
                    return i;

                }
            }
            return -1;
        }

        void Update()
        {
            // Closes the menu when the mouse is released anywhere, once 0.2 s of unscaled time has
            // passed since it was opened.
            if (Time.unscaledTime - m_OpenTime > 0.2f && m_Opened && Input.GetMouseButtonUp(0))
            {
                Close();
            }
        }


    }
}
