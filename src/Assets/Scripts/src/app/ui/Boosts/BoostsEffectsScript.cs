/*
 * Maps each boost type to the effect component found among this object's children and forwards
 * play and tile-animation requests to it, passing optional settings through WithOptions. The map
 * is built only in Start, so requests must come after Start has run. Types with no matching child
 * are silently ignored.
 */
using System.Collections.Generic;
using Assets.Scripts.src.game.view;
using UnityEngine;

namespace Assets.Scripts.src.app.ui.Boosts
{
    public class BoostsEffectsScript : MonoBehaviour
    {
        public Dictionary<BoostType, BoostEffect> _Efects;

        private void Start()
        {
            Init();
        }

        private void Init()
        {
            _Efects = new Dictionary<BoostType, BoostEffect>();
            BoostEffect[] effects = transform.GetComponentsInChildren<BoostEffect>();

            foreach (BoostEffect eff in effects)
            {
                BoostType boostType;
                // Children that match none of the three effects are skipped; two children matching
                // the same type would make Dictionary.Add throw.
                if (TryAndgetGetBoostType(eff, out boostType))
                {
                    _Efects.Add(boostType, eff);
                }
            }
        }

        private bool TryAndgetGetBoostType(BoostEffect effect, out BoostType type)
        {
            // The checks run in the order Rewind, Inspector, BlackOut, and the first match
            // decides. On no match, type is set to Rewind only to fill the out parameter, and
            // false is returned.
            if (effect.GetType().IsAssignableFrom(typeof(RewindEffect)))
            {
                type = BoostType.Rewind;
                return true;
            }

            if (effect.GetType().IsAssignableFrom(typeof(InspectorEffect)))
            {
                type = BoostType.Inspector;
                return true;
            }

            if (effect.GetType().IsAssignableFrom(typeof(BlackOutEffect)))
            {
                type = BoostType.BlackOut;
                return true;
            }

            type = BoostType.Rewind;
            return false;
        }

        public void PlayEffect(BoostType type, BoostEffectOtions options = null)
        {
            if (_Efects.ContainsKey(type))
            {
                _Efects[type].WithOptions(options).Play();
            }
        }

        public void AnimateAffectedTiles(BoostType type, List<TileView> tiles, BoostEffectOtions options = null)
        {
            if (_Efects.ContainsKey(type))
            {
                _Efects[type].WithOptions(options).AffectTiles(tiles);
            }
        }
    }
}
