/*
 * Base class for boost effects. Subclasses implement Play and AffectTiles and share
 * _EffectTranform and optional settings. PlaySound plays a SoundEffect on the same object if one
 * is attached. BoostEffectOtions carries a start position, a colour and a player flag.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.NordeDor.Unity.Framework.MonoBehaviours;
using Assets.Scripts.src.game.view;

namespace Assets.Scripts.src.app.ui.Boosts
{
    public abstract class BoostEffect : MonoBehaviour
    {
        public Transform _EffectTranform;

        public BoostEffectOtions _Options;

        private SoundEffect m_SoundEffect;

        public abstract void Play();

        public abstract void AffectTiles(List<TileView> tiles);

        public void PlaySound()
        {
            // The component is looked up on the first call and cached. If none is attached, the
            // lookup repeats on each call and nothing plays.
            if(m_SoundEffect==null)
            {
                m_SoundEffect = GetComponent<SoundEffect>();
            }

            if(m_SoundEffect!=null)
            {
                m_SoundEffect.Play();
            }
        }

        /// <summary>
        /// Returning this lets the options be set in the same expression as a following call such
        /// as Play.
        /// </summary>
        public virtual BoostEffect WithOptions(BoostEffectOtions options)
        {
            _Options = options;
            return this;
        }
    }

    public class BoostEffectOtions
    {
        public Vector3 _StartPosition;
        public Color _Color;
        public bool _Player;
    }
}
