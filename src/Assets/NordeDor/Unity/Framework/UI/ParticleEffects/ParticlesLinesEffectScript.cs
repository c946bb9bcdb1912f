/*
 * Moves a group of child particle effects. SetStart jumps to a point with the children switched
 * off during the jump. Move turns the children on, aims the emission child along the travel
 * direction and moves there. FinishMove bursts 50 finishing particles.
 */
using UnityEngine;
using Assets.NordeDor.Unity.Framework;

namespace Assets.NordeDor.Unity.Framework.UI.ParticleEffects
{
    public class ParticlesLinesEffectScript : MonoBehaviour
    {
        public ParticleSystem _FinisihnParticles;
		public ParticleSystem _MoveStarEminsionParticles;

		public void SetStart(Vector3 position)
        {
            // The children stay off while the position changes and are switched back on afterward.
            this.Deactivate();
            if (this.transform.position != position)
            {
                this.transform.position = position;
                Log.Debug("Starting Particles position" + position);
            }
            this.Activate();
        }

        public void SetPosition(Vector3 position)
        {
            this.transform.position = position;
            Log.Debug("Setting Particles position" + position);
        }

		public void Move(Vector3 position)
        {
            this.Activate();

            // The direction is taken before the move. If position equals the current one,
            // normalized gives zero, and LookRotation logs a zero-vector warning.
            var dir = (position - this.transform.position).normalized;
            this._MoveStarEminsionParticles.transform.rotation = Quaternion.LookRotation(dir);
            // Turning 180° about X after aiming makes the emitter face opposite the travel
            // direction.
            this._MoveStarEminsionParticles.transform.localEulerAngles += new Vector3(180, 0, 0);

            this.transform.position = position;
        }

        public void FinishMove()
        {
            this._FinisihnParticles.Emit(50);
        }

        public void Activate()
        {
            // Only direct children are toggled.
            foreach (Transform particle in this.transform)
            {
                particle.gameObject.Activate();
            }
        }

		public void Deactivate()
        {
            foreach (Transform particle in this.transform)
            {
                particle.gameObject.Deactivate();
            }
        }
    }
}
