/*
 * Animates a circular mission carousel: when the selected index moves, the shared background turns
 * by one angular step per index moved, the outgoing mission shrinks and tilts away, and the
 * incoming one grows and straightens. OnIndexChanged records the old index (x) and the new index
 * (y), sets the starting poses and raises the animation flags. Update then advances each flagged
 * animation every frame. OnIndexScrollingChangeFinished clears the flags and snaps both missions
 * to full scale and zero rotation. An x of -1 means there is no outgoing mission.
 */
using UnityEngine;
using System.Linq;
using DG.Tweening;
using Assets.NordeDor.Unity.Framework;

namespace Assets.Scripts.src.app.ui.scroller
{
    public class TicTacToeMissionScroller : MonoBehaviour
    {
        /// <summary>
        /// Start replaces this with every TicTacToeMission found in the scene, in reversed order,
        /// so any inspector assignment is discarded.
        /// </summary>
        public TicTacToeMission[] _Missions;
        public TicTacToeMission _ActiveMission;

        public GameObject _ScrollBackground;
        public float _BackgroundAnimationSpeed = 5;
        public float _GroupsAnimationSpeed = 2;

        public float _ScaleFactor = 0.3f;
        public float _Rotation = 35f;

        /// <summary>
        /// Last index pair from OnIndexChanged; Update reads x as the outgoing mission and y as the
        /// incoming one.
        /// </summary>
        private Vector2 m_indexChange;
        private bool m_BackgroundRotating = false;
        private bool m_Rotating = false;
        private bool m_Scaling = false;
        /// <summary>
        /// Signed index distance y - x. Its magnitude sets how many steps the background turns, and
        /// its sign sets the direction of both the background turn and the mission tilts.
        /// </summary>
        private float m_speed;
        /// <summary>
        /// Degrees the background has turned so far in the current animation; it is reset to zero
        /// when the turn ends or the scroll finishes.
        /// </summary>
        private float m_counter = 0;
        /// <summary>
        /// Degrees per mission, 360 divided by the mission count; with 4 missions, each index step
        /// turns the background 90 degrees.
        /// </summary>
        private float m_rotatingStep;
        /// <summary>
        /// Background z angle captured at scroll start; the eased offset is subtracted from it.
        /// </summary>
        private float m_backgroundRotation;

        void Start()
        {
            // The Select yields the component it is given, and Reverse flips the order
            // FindObjectsOfType returned, which fixes which index maps to which mission.
            _Missions = FindObjectsOfType<TicTacToeMission>().Select(x => x.GetComponent<TicTacToeMission>()).Reverse().ToArray();
            m_rotatingStep = 360.0f / _Missions.Length;
            Log.Debug(m_rotatingStep);
        }

        public void OnIndexChanged(Vector2 indexChange)
        {
            Log.Debug("GroupMission changed scrolll start " + indexChange.x);
            m_indexChange = indexChange;
            // Moving from index 1 to 3 gives a speed of 2, so the background turns two steps;
            // moving from -1 to 0 gives 1.
            m_speed = indexChange.Y() - indexChange.X();

            // For the same index, only the active mission is updated and no animation flag is set.
            if (m_indexChange.X() == m_indexChange.Y())
            {
                _ActiveMission = _Missions[indexChange.Y()];
                return;
            }

            // The outgoing mission is told the scroll started, and the active mission stops its
            // line animation and is cleared until a target is set.
            if (indexChange.X() != -1 && _Missions.Length > indexChange.X())
            {
                _Missions[indexChange.X()].OnScrollStart();
                if (_ActiveMission != null) _ActiveMission._AnimateLine = false;
                _ActiveMission = null;
                Log.Debug("mission speed" + m_speed);
            }

            if (_Missions.Length > indexChange.Y())
            {
                // Start pose for the incoming mission: scaled to 1 - _ScaleFactor (0.7 by default)
                // and tilted by _Rotation in the scroll direction; Update eases it back to one and
                // zero.
                _Missions[indexChange.Y()].ScaleBackground(new Vector3(1 - _ScaleFactor, 1 - _ScaleFactor, 1 - _ScaleFactor));
                _Missions[indexChange.Y()].RotateBackground(new Vector3(0, 0, Mathf.Sign(m_speed) * _Rotation));

                if (indexChange.X() != -1 && _Missions.Length > indexChange.X())
                {
                    // The outgoing mission starts from the neutral pose so Update can shrink and
                    // tilt it away from there.
                    _Missions[indexChange.X()].ScaleBackground(Vector3.one);
                    _Missions[indexChange.X()].RotateBackground(Vector3.zero);
                }

                m_Scaling = true;
                m_Rotating = true;
                _ActiveMission = _Missions[indexChange.Y()];
            }

            // Runs even when y is out of range, so the background still turns by the index
            // distance.
            m_backgroundRotation = _ScrollBackground.transform.localEulerAngles.z;
            m_BackgroundRotating = true;
        }

        public void OnIndexScrollingChangeFinished(Vector2 indexChange)
        {
            Log.Debug("GroupMission changed scrolll finish " + indexChange.Y());

            // Clearing this flag leaves the background at whatever angle Update last set, without
            // moving it to the final step.
            m_BackgroundRotating = false;
            m_Scaling = false;
            m_Rotating = false;
            m_counter = 0;

            if (_Missions.Length > indexChange.Y())
            {
                _Missions[indexChange.Y()].ScaleBackground(Vector3.one);
                _Missions[indexChange.Y()].RotateBackground(Vector3.zero);
                _Missions[indexChange.Y()].OnScrollDisplay();
                _ActiveMission = _Missions[indexChange.Y()];
            }

            if (indexChange.X() > -1 && indexChange.X() < _Missions.Length)
            {
                _Missions[indexChange.X()].ScaleBackground(Vector3.one);
                _Missions[indexChange.X()].RotateBackground(Vector3.zero);
            }
        }

        void Update()
        {
            if (m_BackgroundRotating)
            {
                Log.Debug("time lerp " + _BackgroundAnimationSpeed * Time.smoothDeltaTime);
                // Eases m_counter toward the full turn, |speed| times the step, moving it by the
                // fraction _BackgroundAnimationSpeed * smoothDeltaTime of the remaining gap each
                // frame. At speed 5 and a 0.02 s frame that is 10 percent per frame, so the turn
                // slows as it nears the end.
                m_counter = Mathf.Lerp(m_counter, Mathf.Abs(m_speed) * m_rotatingStep, _BackgroundAnimationSpeed * Time.smoothDeltaTime);
                Log.Debug("lerp " + m_counter);

                _ScrollBackground.transform.localEulerAngles = new Vector3(0, 0, m_backgroundRotation) - (Mathf.Sign(m_speed) * new Vector3(0, 0, m_counter));
                Log.Debug("m_counter " + m_counter);

                // The ease never quite reaches its target, so once it is within 1 degree the angle
                // is set exactly. For example, with a speed of 2 and a 90-degree step, it ends 180
                // degrees below the starting angle.
                if (Mathf.Abs(m_speed) * m_rotatingStep - m_counter <= 1)
                {
                    _ScrollBackground.transform.localEulerAngles = new Vector3(0, 0, m_backgroundRotation - m_speed * m_rotatingStep);
                    m_BackgroundRotating = false;
                    m_counter = 0;
                }
            }

            if (m_Scaling)
            {
                // A Lerp from 0 gives _ScaleFactor times the clamped frame fraction: 0.3 * 2 *
                // 0.016 is about 0.0096 per axis per frame.
                float scaleStep = Mathf.Lerp(0, _ScaleFactor, _GroupsAnimationSpeed * Time.smoothDeltaTime);

                if (m_indexChange.X() != -1 && _Missions.Length > m_indexChange.X())
                {
                    // Vector3.Distance of a uniform offset d is d times the square root of 3. With
                    // _ScaleFactor 0.3, the outgoing mission therefore keeps shrinking until each
                    // axis is about 0.173 below one.
                    if (Vector3.Distance(_Missions[m_indexChange.X()].GetScaleBackground(), Vector3.one) < _ScaleFactor)
                    {
                        _Missions[m_indexChange.X()].ScaleBackground(_Missions[m_indexChange.X()].GetScaleBackground() - new Vector3(scaleStep, scaleStep, scaleStep));
                    }
                }

                if (m_indexChange.Y() != -1 && _Missions.Length > m_indexChange.Y())
                {
                    // The incoming mission grows from 1 - _ScaleFactor until it is within a
                    // distance of 0.05 of one, then is set to exactly one.
                    if (Vector3.Distance(_Missions[m_indexChange.Y()].GetScaleBackground(), Vector3.one) >= 0.05)
                    {
                        _Missions[m_indexChange.Y()].ScaleBackground(_Missions[m_indexChange.Y()].GetScaleBackground() + new Vector3(scaleStep, scaleStep, scaleStep));
                    }
                    else
                    {
                        _Missions[m_indexChange.Y()].ScaleBackground(Vector3.one);
                    }
                }
            }

            if (m_Rotating)
            {
                // Per-frame tilt step: _Rotation times the same clamped frame fraction.
                float rotationStep = Mathf.Lerp(0, _Rotation, _GroupsAnimationSpeed * Time.smoothDeltaTime);

                if (m_indexChange.X() != -1 && _Missions.Length > m_indexChange.X())
                {
                    // Angles are tested by magnitude and also near 360, so 10 and 350 both count
                    // as inside a 35-degree band. The outgoing mission keeps tilting inside the
                    // band and is held at -sign * _Rotation once it passes it.
                    if (Mathf.Abs(_Missions[m_indexChange.X()].GetRotateBackground().z) > _Rotation
                        && Mathf.Abs(_Missions[m_indexChange.X()].GetRotateBackground().z) < 360 - _Rotation)
                    {
                        _Missions[m_indexChange.X()].RotateBackground(-Mathf.Sign(m_speed) * new Vector3(0, 0, _Rotation));
                    }
                    else
                    {
                        _Missions[m_indexChange.X()].RotateBackground(_Missions[m_indexChange.X()].GetRotateBackground() - (Mathf.Sign(m_speed) * new Vector3(0, 0, rotationStep)));
                    }
                }

                if (m_indexChange.Y() != -1 && _Missions.Length > m_indexChange.Y())
                {
                    // The incoming mission steps back toward zero and is set to zero once it is
                    // within 1 degree of 0 or 360.
                    if ((Mathf.Abs(_Missions[m_indexChange.Y()].GetRotateBackground().z) >= 359f)
                        || (Mathf.Abs(_Missions[m_indexChange.Y()].GetRotateBackground().z) <= 1))
                    {
                        _Missions[m_indexChange.Y()].RotateBackground(Vector3.zero);
                    }
                    else
                    {
                        _Missions[m_indexChange.Y()].RotateBackground(_Missions[m_indexChange.Y()].GetRotateBackground() - (Mathf.Sign(m_speed) * new Vector3(0, 0, rotationStep)));
                    }
                }
            }
        }
    }
}
