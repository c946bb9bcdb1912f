/*
 * Turns mouse events on its 2D collider into DOWN, UP, CLICK and HOLD signals. OnMouseDown records
 * the unscaled start time and world position. OnMouseUp raises CLICK only for a release within 0.7
 * s that stays within DISTANCE of the start, and Update raises HOLD once after HOLD_TIME if the
 * pointer has not moved that far.
 */
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Main.src.app.utils
{
    [RequireComponent(typeof(Collider2D))]
    public class SaveMouseDown : MonoBehaviour
    {
        public Signal CLICK = new Signal();
        public Signal DOWN = new Signal();
        public Signal UP = new Signal();
        public Signal HOLD = new Signal();

        private const float DRAG_TIME = 0.7f;

        /// <summary>
        /// HOLD_TIME can be changed per instance through SetHoldTime; DISTANCE is in world units
        /// and is scaled once in Start.
        /// </summary>
        private float HOLD_TIME = 0.25f;
        private float DISTANCE = 15f;

        private bool m_MouseDown;
        private bool m_CanDispatchHold;
        private float m_StartTime = 0f;
        private Vector3 m_StartPosition;

        public void SetHoldTime(float holdTime)
        {
            HOLD_TIME = holdTime;
        }

        private void OnEnable()
        {
            m_MouseDown = false;
            m_CanDispatchHold = false;
        }

        private void Start()
        {
            // Reads CanvasScalerCustom.Instance, which must already exist when Start runs.
            DISTANCE *= CanvasScalerCustom.Instance._CanvasScaleX;
        }

        private void OnMouseDown()
        {
            DOWN.Dispatch();

            m_MouseDown = true;
            m_CanDispatchHold = true;
            m_StartTime = Time.unscaledTime;
            m_StartPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }

        private void OnMouseUp()
        {
            UP.Dispatch();

            // A hold does not cancel the click: a release at 0.5 s with a 0.25 s hold time raises
            // both HOLD and CLICK.
            if (m_MouseDown && Time.unscaledTime - m_StartTime < DRAG_TIME && IsOnSamePosition())
            {
                m_MouseDown = false;
                m_CanDispatchHold = false;

                CLICK.Dispatch();
            }
        }

        private void MouseUpDebug()
        {
            Vector3 endPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            Log.Debug("OnMouseUp!", Time.unscaledTime - m_StartTime, Vector2.Distance(m_StartPosition, endPosition));
        }

        private bool IsOnSamePosition()
        {
            Vector3 endPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (Vector2.Distance(m_StartPosition, endPosition) > DISTANCE)
            {
                return false;
            }

            return true;
        }

        private void Update()
        {
            if (m_CanDispatchHold && m_StartTime + HOLD_TIME <= Time.unscaledTime)
            {
                m_CanDispatchHold = false;
                if (IsOnSamePosition())
                {
                    HOLD.Dispatch();
                }
            }

            // Resets the flags on any release of button 0, which also covers releases that did not
            // produce a CLICK.
            if (m_MouseDown && Input.GetMouseButtonUp(0))
            {
                m_MouseDown = false;
                m_CanDispatchHold = false;
            }
        }
    }
}
