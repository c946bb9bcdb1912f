/*
 * Alternates a particle system's velocity over lifetime between horizontal and vertical drift.
 * Every _AnimationTime seconds, Update2 sets one axis to a random speed from _Range with a random
 * sign, zeroes the other axis, and swaps axes for next time. Awake and OnValidate fetch the system
 * and cache its velocity module.
 */
using UnityEngine;

namespace Assets.NordeDor.Unity.Framework.UI
{
    public class ParticleMovementScript : UpdateInEditor
    {
        private float m_time;

        public float _AnimationTime;
        public Vector2 _Range;
        public ParticleSystem _Particles;
        /// <summary>
        /// A struct view onto the system's module; setting x or y on it changes the particle system
        /// directly.
        /// </summary>
        private ParticleSystem.VelocityOverLifetimeModule m_velocityModule;
        private bool _move;

        private void Awake()
        {
            this._Particles = this.GetComponent<ParticleSystem>();
            this.m_velocityModule = this._Particles.velocityOverLifetime;
        }

        private void OnValidate()
        {
            this._Particles = GetComponent<ParticleSystem>();
            m_velocityModule = _Particles.velocityOverLifetime;
        }

        protected override void Update2()
        {
            // Re-fetches the system and module when the reference is null.
            if (this._Particles == null)
            {
                this.OnValidate();
            }

            // The timer resets to 0 instead of carrying over the excess, so each period runs
            // slightly longer than _AnimationTime.
            if (this.m_time < this._AnimationTime)
            {
                this.m_time += Time.deltaTime;
            }
            else
            {
                this.m_time = 0;

                // _move true gives vertical drift and false gives horizontal drift, and the flag
                // flips after each change.
                if (this._move)
                {
                    this.m_velocityModule.x = new ParticleSystem.MinMaxCurve(0);
                    this.m_velocityModule.y = new ParticleSystem.MinMaxCurve(this.GetVelocity());
                }
                else
                {
                    this.m_velocityModule.x = new ParticleSystem.MinMaxCurve(this.GetVelocity());
                    this.m_velocityModule.y = new ParticleSystem.MinMaxCurve(0);
                }


                this._move = !this._move;
            }
        }

        private int GetVelocity()
        {
            // The method returns int, so Random.Range here is the integer overload, whose upper
            // bound is exclusive. For example, _Range (2,5) gives ±2, ±3 or ±4, with a minus sign
            // when Random.value exceeds 0.5.
            return (Random.value > 0.5 ? -1 : 1) * Random.Range(this._Range.X(), this._Range.Y());
        }
    }
}
