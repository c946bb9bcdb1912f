/*
 * Animates an object in two phases. Init throws it out from a start point in a random direction.
 * Each Update then adds a decaying push along that direction plus an ever-growing pull toward the
 * goal. Near the goal it shrinks and fires SIGNAL_BEFORE_FINISH. Once it has passed the goal and
 * starts moving away, it fires SIGNAL_COMPLETED and calls _destroy on its PoolableGameObject. Init
 * sets every field that Update relies on.
 */
using Assets.NordeDor.Unity.Framework.MonoBehaviours;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.NordeDor.Unity.Framework.UI
{
    public class MoveFromCircle : MonoBehaviour
    {
        private Vector3 m_StartPosition;
        private Vector3 m_GoalPosition;
        private Vector3 m_VectorPower;
        private Vector3 m_Direction;

        private float m_SecondPower;
        private float m_CurrentSpeed;
        private float m_LastDistace;


        public void Init(Vector3 startPosition, Vector3 goalPosition, float initScale = 1f)
        {
            this.transform.localScale = Vector3.one * initScale;

            // The start point is pushed along the random direction by up to 50 units times the
            // canvas X scale.
            this.m_VectorPower = MathHelper.VectorFromAngle(Random.Range(0f, 360f));
            this.transform.position = this.m_StartPosition = startPosition + (this.m_VectorPower * Random.value * 50 * CanvasScalerCustom.Instance._CanvasScaleX);
            this.m_GoalPosition = goalPosition;

            // Initial push strength is 3–4.5 and starting pull speed is 0–0.3, both scaled by the
            // canvas X scale like the offset above.
            this.m_SecondPower = Random.Range(3f, 4.5f) * CanvasScalerCustom.Instance._CanvasScaleX;
            this.m_CurrentSpeed = Random.Range(0f, 0.3f) * CanvasScalerCustom.Instance._CanvasScaleX;
            // Seeds the previous distance so the first overshoot check compares against the
            // starting distance.
            this.m_LastDistace = Vector2.Distance(this.m_GoalPosition, this.m_StartPosition);
        }
        private void Update()
        {
            // Steps are per frame, not time-based, so speed follows the frame rate. At scale 1, a
            // push of 3.0 drops by 0.15 per frame and reaches zero after 20 frames.
            this.m_CurrentSpeed += 0.19f * CanvasScalerCustom.Instance._CanvasScaleX;

            this.m_SecondPower -= 0.15f * CanvasScalerCustom.Instance._CanvasScaleX;
            if (this.m_SecondPower <= 0)
            {
                this.m_SecondPower = 0;
            }

            this.m_Direction = MathHelper.VectorDirectionFromPosition(this.transform.position, m_GoalPosition);


            this.transform.position += (this.m_VectorPower * this.m_SecondPower) + (this.m_Direction * this.m_CurrentSpeed);


            var distance = Vector2.Distance(this.m_GoalPosition, this.transform.position);

            // Within 100 units the scale shrinks linearly and overrides initScale. For example,
            // distance 85 gives 0.85, and the scale never goes below 0.7.
            if (distance < 100)
            {
                var scale = distance / 100;
                if (scale <= 0.7f)
                {
                    scale = 0.7f;
                }
                this.transform.localScale = new Vector3(scale, scale, scale);
            }

            // This dispatches on every frame inside 100 units, but listeners are removed after the
            // first dispatch, so each listener runs once.
            if (distance < 100)
            {
                this.SIGNAL_BEFORE_FINISH.Dispatch();
                this.SIGNAL_BEFORE_FINISH.RemoveListenerAll();
            }

            // Completion needs both a spent push and a distance that grew since the last frame,
            // meaning the goal was passed. Checking growth alone would also trigger during the
            // outward throw.
            if (this.m_LastDistace < distance && m_SecondPower <= 0)
            {
                this.SIGNAL_COMPLETED.Dispatch();
                this.SIGNAL_COMPLETED.RemoveListenerAll();
                this.GetComponent<PoolableGameObject>()._destroy();
            }

            this.m_LastDistace = distance;
        }

        /// <summary>
        /// Both signals drop their listeners after dispatching, so they must be added again for
        /// each reuse.
        /// </summary>
        public Signal SIGNAL_COMPLETED = new Signal();
        public Signal SIGNAL_BEFORE_FINISH = new Signal();
    }
}
