/*
 * Keeps this object orbiting a target in the XY plane at a set radius. Each Update2 call advances
 * an angle, and the object keeps its own z.
 */
using Assets.External_Assets.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.NordeDor.Unity.Framework.UI
{
    public class CirclingComponent : UpdateInEditor
    {
        
        public float _Radius;
        public Transform _TargetToCircleAround;
        public bool _ScaleRadius;
        public bool _Baskwards;

        /// <summary>
        /// Radians added per unit of GetDeltaTime; _Baskwards negates it.
        /// </summary>
        [Range(0, 10)]
        public float _rotationSpeed;
    
        float m_angle = 0;

        public void SetAngleOffset(float angle)
        {
            m_angle = angle;
        }

        public void SetTargert(Transform target)
        {
            // Angle 0 puts the object straight above the target. With radius 100 and angle π/2 the
            // offset is (100, 0), to the right, so a growing angle moves it clockwise.
            var dir =
                new Vector3(Mathf.Sin(m_angle), Mathf.Cos(m_angle))
                * GetRadius();
            transform.position = new Vector3(target.position.x, target.position.y, transform.position.z) + dir;
            _TargetToCircleAround = target;
        }

        public void Move(Vector3 position)
        {
            transform.localPosition = position;
        }

        protected override void Update2()
        {
            if (_TargetToCircleAround != null)
            {
                m_angle += (_Baskwards ? -1 : 1) * (GetDeltaTime() * _rotationSpeed);
                // Resets the angle if it has run off to infinity.
                if (float.IsPositiveInfinity(m_angle) || float.IsNegativeInfinity(m_angle))
                {
                    m_angle = 0;
                }

                var dir = new Vector3(Mathf.Sin(m_angle), Mathf.Cos(m_angle)) * GetRadius();
                transform.position = new Vector3(_TargetToCircleAround.position.x,
                    _TargetToCircleAround.position.y, transform.position.z) + dir;
            }
        }

        private float GetRadius()
        {
            // With _ScaleRadius, a radius of 50 at canvas y scale 2 becomes 100.
            return _ScaleRadius ? _Radius * ScreenSizeHelper.GetCanvasScale().y : _Radius;
        }
    }
}
