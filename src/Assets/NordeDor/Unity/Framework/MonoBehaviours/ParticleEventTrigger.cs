/*
 * Watches the particle count of the ParticleSystem on the same object every frame. It fires the
 * ICallbackReciever callbacks of the listed objects when the count rises (birth) or falls (death).
 * Counts are compared from one frame to the next, so several births in one frame fire the birth
 * list once. A frame where births and deaths balance fires nothing.
 */
using UnityEngine;

using Assets.NordeDor.Unity.Framework;
using System.Linq;

namespace Assets.NordeDor.Unity.Framework.MonoBehaviours
{
    public class ParticleEventTrigger : MonoBehaviour
    {
       
        [Header("Use only objects with ICallbackReciever component")]
        public GameObject[] _OnBirthCallbacks;
        [Header("Use only objects with ICallbackReciever component")]
        public GameObject[] _OnDeathCallbacks;

        ParticleSystem m_particleSystem;
        int m_numberOfParticles;


        void Start()
        {
            m_particleSystem = transform.GetComponent<ParticleSystem>();
            
        }
        void Update()
        {
            int currentNumberOfParticles = m_particleSystem.particleCount;

            // Each listed object must carry an ICallbackReciever, because the GetComponent result
            // is called without a check.
            if (currentNumberOfParticles < m_numberOfParticles && _OnDeathCallbacks.Length > 0)
            {
                _OnDeathCallbacks.ToList().ForEach(x => x.GetComponent<ICallbackReciever>().Callback());
            }
            if (currentNumberOfParticles > m_numberOfParticles && _OnBirthCallbacks.Length > 0)
            {
                _OnBirthCallbacks.ToList().ForEach(x=> x.GetComponent<ICallbackReciever>().Callback());
            }

            // Stores the count for the next frame. It starts at 0, so the first frame with live
            // particles counts as a birth.
            m_numberOfParticles = currentNumberOfParticles;
            
            
            
        }
    }
}
