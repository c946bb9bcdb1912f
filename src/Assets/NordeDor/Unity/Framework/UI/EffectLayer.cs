/*
 * Global source of particle effects. Each method finds the object tagged MainCanvas and gets a
 * prefab instance through LoadResourcesCache.LoadAndInit. It then parents that instance to the
 * canvas and resets its scale.
 */
using System;
using Assets.External_Assets.Utils;
using Assets.Main.src.app.utils;
using Assets.NordeDor.Unity.Framework.UI.ParticleEffects;
using UnityEngine;

namespace Assets.NordeDor.Unity.Framework.UI
{
    public class EffectLayer : MonoBehaviour
    {
        public static EffectLayer Instance;

        private void Awake()
        {
            Instance = this;
            // Kept across scene loads; Instance points at the most recently awoken layer.
            DontDestroyOnLoad(this);
        }

        public ParticleSystem ParticleChanceScreen()
        {

            var canvas = GameObject.FindGameObjectWithTag("MainCanvas");

            try
            {
                var particleSystemObjectLeft =
               LoadResourcesCache.Instance.LoadAndInit<ParticleSystem>("Prefabs/ParticlesLeft");

                if (particleSystemObjectLeft)
                {
                    // SetParent keeps the world position, so the scale and local position are set
                    // afterwards.
                    particleSystemObjectLeft.transform.SetParent(canvas.transform);
                    particleSystemObjectLeft.transform.localScale = Vector3.one;
                    // Example: with _ScreenWidth 1080 the left system sits at x -540 and the right
                    // at x 540, both at y 0 in canvas space.
                    particleSystemObjectLeft.transform.localPosition = new Vector3(-(ScreenSizeHelper._ScreenWidth / 2), 0);
                }

                var particleSystemObjectRight =
                    LoadResourcesCache.Instance.LoadAndInit<ParticleSystem>("Prefabs/ParticlesRight");

                if (particleSystemObjectRight)
                {
                    particleSystemObjectRight.transform.SetParent(canvas.transform);
                    particleSystemObjectRight.transform.localScale = Vector3.one;
                    particleSystemObjectRight.transform.localPosition = new Vector3(ScreenSizeHelper._ScreenWidth / 2 , 0);

                }
            }
            catch (Exception)
            {
                // A missing canvas or a failed load ends here. Both exits return null, so callers
                // get no handle to the systems.
                return null;
            }
          

            return null;
        }

        public ParticlesTrailEffectScript CirclingPathParticles()
        {
            var canvas = GameObject.FindGameObjectWithTag("MainCanvas");
            // There is no try block here, so a missing canvas or failed load throws to the caller.
            var particles  = LoadResourcesCache.Instance.LoadAndInit<ParticlesTrailEffectScript>("Prefabs/CirclingPathParticles");
            particles.transform.SetParent(canvas.transform);
            particles.transform.localScale = Vector3.one;
            return particles;
            
        }

        public ParticlesTrailEffectScript PointsMovePathParticles()
        {
            var canvas = GameObject.FindGameObjectWithTag("MainCanvas");
            var particles = LoadResourcesCache.Instance.LoadAndInit<ParticlesTrailEffectScript>("Prefabs/PointsPathParticles");
            particles.transform.SetParent(canvas.transform);
            particles.transform.localScale = Vector3.one;
            return particles;
        }

        public ParticleSystem StarsParticleEffect()
        {
            var canvas = GameObject.FindGameObjectWithTag("MainCanvas");
            var particleSystemComp = LoadResourcesCache.Instance.LoadAndInit<ParticleSystem>("Prefabs/StarsEfect");
            particleSystemComp.transform.SetParent(canvas.transform);
            particleSystemComp.transform.localScale = Vector3.one;
            return particleSystemComp;
        }
    }
}
