/*
 * Serves sprites from inspector-filled arrays through a lazily found singleton that survives scene
 * loads. Each getter maps a flag, number or enum to a fixed array slot. Only the player icon
 * lookup checks bounds; the rest expect the arrays to be filled to the indices they use.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Main.src.app.utils.components;
using src.app.utils;

namespace Assets.NordeDor.Unity.Framework.MonoBehaviours
{
    public class DynamicSpritesHolder : MonoBehaviour
    {
        public Sprite[] _PlayerIcons;
        public Sprite[] _Stars;
        public Sprite[] _SideStars;
        public Sprite[] _MainStars;
        public Sprite[] _GameSymbols;
        public Sprite[] _ButtonIcons;
        public Sprite[] _MiscSprites;
        public Sprite _OptionsButton;
       
        private static DynamicSpritesHolder m_instance;
        
        /// <summary>
        /// The first access searches the scene with FindObjectOfType and caches the result, so it
        /// stays null while no holder exists.
        /// </summary>
        public static DynamicSpritesHolder _Instance
        {
            get { return m_instance ?? (m_instance = FindObjectOfType<DynamicSpritesHolder>()); }
        }


        void Awake()
        {
            DontDestroyOnLoad(transform.gameObject);
        }


     

        /// <summary>
        /// Out-of-range ids, negative ones included, return null instead of throwing.
        /// </summary>
        public Sprite GetPlayerIcon(int iconId)
        {
            if (iconId < _PlayerIcons.Length && iconId >= 0)
                return _PlayerIcons[iconId];
            return null;
        }

        /// <summary>
        /// Two-slot array: index 0 is the off sprite and index 1 the on sprite.
        /// </summary>
        public Sprite GetStar(bool on)
        {
            return _Stars[on ? 1 : 0];
        }
        public Sprite GetSideStar(bool on)
        {
            return _SideStars[on ? 1 : 0];
        }
        public Sprite GetMainStar(int type)
        {
            return _MainStars[type];
        }
        /// <summary>
        /// Types are 1-based here: type 1 reads element 0, so type 0 would throw.
        /// </summary>
        public Sprite GetPlaySymbol(int type)
        {
            return _GameSymbols[type - 1];
        }
        /// <summary>
        /// The enum's integer value is the array index, so _ButtonIcons must follow the enum order.
        /// </summary>
        public Sprite GetButtonIcon(ButtonIcons icon)
        {
            return _ButtonIcons[(int)icon];
        }
        public Sprite GetInspectorCloseSprite()
        {
            return _MiscSprites[0];
        }
        public Sprite GetScorePoint()
        {
            return _MiscSprites[1];
        }
        public Sprite GetDrawSprite()
        {
            return _MiscSprites[0];
        }
    }
}
