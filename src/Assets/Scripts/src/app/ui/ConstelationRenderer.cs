/*
 * Draws a line through a sequence of transforms and grows each new segment a little every frame,
 * from its start point to its target. Calls must come in order: SetStart first, then AddPoint for
 * points placed at once, or AnimateLine for animated segments, then optionally
 * OnCompleteAnimation. Update grows the current segment. When it finishes, Update takes the next
 * queued segment or stops and schedules the callback. A particle effect found by tag can follow
 * the growing end. The particle effect uses world positions, while the LineRenderer uses local
 * positions.
 */
using System.Collections.Generic;
using Assets.External_Assets.Utils;
using Assets.Main.src.app.utils.timeoutManager;
using Assets.NordeDor.Unity.Framework.UI.ParticleEffects;
using UnityEngine;

namespace Assets.Scripts.src.app.ui
{
    public class ConstelationRenderer : MonoBehaviour
    {

        public LineRenderer _LineRenderer;

        /// <summary>
        /// Segments requested by AnimateLine while another segment is still growing; Update takes
        /// them in order once the current one reaches its end.
        /// </summary>
        public Queue<Line> _AnimationQuee = new Queue<Line>();



        /// <summary>
        /// The segment being drawn now; its _From is the fixed end and its _To is the target the
        /// line grows toward.
        /// </summary>
        public Line _AnimtingLine;

        public float _AnimationSpeed = 2000;

        private ParticlesLinesEffectScript _LineParticles;

        /// <summary>
        /// Progress along the current segment; Update adds a step each frame until it passes 1.
        /// </summary>
        float m_counter = 0;
        float m_distance = 0;

        /// <summary>
        /// Local positions recorded by SetStart, AddPoint and AnimateLine, kept apart from the
        /// LineRenderer's own vertices.
        /// </summary>
        public List<Vector3> _Points = new List<Vector3>();
        bool m_animate = false;

        float m_CurrentT = 0;

        /// <summary>
        /// Number of settled vertices; the end that is still growing is written at this index in
        /// the LineRenderer.
        /// </summary>
        int m_pointCount = 1;

        bool m_particelsActive = false;

        /// <summary>
        /// Divisor for the per-frame step, so a larger value makes the segment grow more slowly;
        /// AdjustSpeed sets it.
        /// </summary>
        float m_AnimationSpeedAdjusted = 0;

        System.Action _onCompleteAnimation = null;

        /// <summary>
        /// Looks up the particle effect by the "LineParticles" tag if none is assigned; this throws
        /// if no object has that tag.
        /// </summary>
        void Start()
        {
            if(_LineParticles == null)
            {
                _LineParticles = GameObject.FindGameObjectWithTag("LineParticles").GetComponent<ParticlesLinesEffectScript>();

            }
        }

        /// <summary>
        /// Records the flag even when no particle effect was found, so later calls still check both
        /// the flag and the reference.
        /// </summary>
        public void ParticlesActive(bool active)
        {
            m_particelsActive = active;
            if(_LineParticles != null)
            {
                if (m_particelsActive)
                {
                    _LineParticles.Activate();
                }
                else
                {
                    _LineParticles.Deactivate();
                }
            }
        }


        /// <summary>
        /// Finds the effect by tag on first use if Start has not run yet; only x and y are taken
        /// from the argument, and the effect keeps its own z.
        /// </summary>
        public void SetParticlesPorsition(Vector3 position)
        {
            if (_LineParticles == null)
            {
                _LineParticles = GameObject.FindGameObjectWithTag("LineParticles").GetComponent<ParticlesLinesEffectScript>();
            }
            _LineParticles.SetPosition(new Vector3(position.x, position.y, _LineParticles.transform.position.z));
        }

        /// <summary>
        /// Turns off particles that this renderer switched on, so they do not stay visible after it
        /// is disabled.
        /// </summary>
        void OnDisable()
        {
            if(_LineParticles != null && m_particelsActive)
            {
                _LineParticles.Deactivate();
            }
        }
       


        /// <summary>
        /// Resets the line to one vertex at start and restarts point counting, using a width of 20
        /// scaled to the canvas; AnimateWidth overwrites this width on the next frame.
        /// </summary>
        public void SetStart(Transform start)
        {
            _LineRenderer.startWidth = 20 * ScreenSizeHelper.GetCanvasScale().y;
            _LineRenderer.endWidth = 20 * ScreenSizeHelper.GetCanvasScale().y;


            _LineRenderer.numPositions = 1;
            _Points = new List<Vector3>();
            m_pointCount = 1;
            _LineRenderer.SetPosition(0, start.localPosition);
            _Points.Add(start.localPosition);
            if (m_particelsActive)
            {
                _LineParticles.SetStart(new Vector3(start.position.x, start.position.y, _LineParticles.transform.position.z));
            }
                // Leaves _To null so that the first AddPoint knows not to shift _From forward.
                _AnimtingLine = new Line() { _From = start, _To = null };

        }

        /// <summary>
        /// Appends a vertex straight away without animation and moves the current segment forward,
        /// so the previous target becomes the new start. Returns this so calls can be chained.
        /// </summary>
        public ConstelationRenderer AddPoint(Transform point)
        {
            if (_LineRenderer.numPositions != m_pointCount + 1)
            {

                _LineRenderer.numPositions = m_pointCount + 1;
            }

            _LineRenderer.SetPosition(m_pointCount, point.localPosition);
            _Points.Add(point.localPosition);
            m_pointCount++;
            if (_AnimtingLine._To != null)
            {
                _AnimtingLine._From = _AnimtingLine._To;
            }

            _AnimtingLine._To = point;
            if (m_particelsActive)
            {
                _LineParticles.SetStart(new Vector3(_AnimtingLine._From.position.x, _AnimtingLine._From.position.y, _LineParticles.transform.position.z));
            }
            return this;
        }

        public ConstelationRenderer AnimateLine(Transform to)
        {
            // The first segment starts at the SetStart point; every later one starts at the
            // previous target.
            Line newline = new Line() { _From = m_pointCount == 1 ? _AnimtingLine._From : _AnimtingLine._To, _To = to };
            if (m_animate)
            {
                _AnimationQuee.Enqueue(newline);
            }
            else
            {
                _AnimtingLine = newline;
                SetDistance();
              
                _Points.Add(newline._To.localPosition);
                if (m_particelsActive)
                {
                    _LineParticles.SetStart(new Vector3(_AnimtingLine._From.position.x, _AnimtingLine._From.position.y, _LineParticles.transform.position.z));
                }
                m_animate = true;
            }

            // Clears any earlier callback, so OnCompleteAnimation must be called after AnimateLine
            // to take effect.
            _onCompleteAnimation = null;
            return this;
        }

        public ConstelationRenderer OnCompleteAnimation(System.Action callback)
        {
            _onCompleteAnimation = callback;
            return this;
        }


        void SetDistance()
        {
            m_distance = Vector3.Distance(_AnimtingLine._From.localPosition, _AnimtingLine._To.localPosition);
            AdjustSpeed(m_distance);
            
        }


        /// <summary>
        /// Short segments (under 10) get a larger divisor and grow more slowly; long ones (30 or
        /// more) get a smaller one. For example, with _AnimationSpeed 10, distance 40 and canvas
        /// scale 0.5, the divisor is (10 - 3) / 0.5 = 14.
        /// </summary>
        void AdjustSpeed(float distance)
        {
            if(distance < 10)
            {
                m_AnimationSpeedAdjusted = _AnimationSpeed + 5;
            }
            else if(distance >= 30)
            {
                m_AnimationSpeedAdjusted = _AnimationSpeed - 3;
            }
            else
            {
                m_AnimationSpeedAdjusted = _AnimationSpeed;
            }

            m_AnimationSpeedAdjusted /= ScreenSizeHelper.GetCanvasScale().y;
        }

        /// <summary>
        /// Makes the width pulse once per second between 20 and 27 times the canvas scale; at
        /// m_CurrentT 0.5, sin(0.5π) = 1, so the width is 27 × scale.
        /// </summary>
        public void AnimateWidth()
        {
            m_CurrentT += Time.deltaTime;
            m_CurrentT %= 1;
           
            float width = Mathf.Lerp(20 * ScreenSizeHelper.GetCanvasScale().y, 27 * ScreenSizeHelper.GetCanvasScale().y, Mathf.Sin(m_CurrentT * 3.1415f));
            _LineRenderer.startWidth = width;
            _LineRenderer.endWidth = width;
        }

        void Update()
        {

            AnimateWidth();


            if (m_animate)
            {
                try
                {
                    if (m_counter <= 1)
                    {
                        // Frame-based step: with a divisor of 7 the counter rises by about 0.0143
                        // each frame, so the segment takes about 70 frames to finish.
                        m_counter += 0.1f / m_AnimationSpeedAdjusted;
                        float distance =  Mathf.Lerp(0, m_distance, m_counter);

                        Vector3 target = GetPointPoinAlogLine(distance, _AnimtingLine._From.localPosition, _AnimtingLine._To.localPosition);
                        // The vertex count is one short right after a segment starts, so this
                        // branch pins the start vertex and adds the moving vertex once.
                        if (_LineRenderer.numPositions != m_pointCount + 1)
                        {
                            //New line
                            _LineRenderer.SetPosition(m_pointCount - 1, _AnimtingLine._From.localPosition);
                            _LineRenderer.numPositions = m_pointCount + 1;
                            _LineRenderer.SetPosition(m_pointCount, target);
                        }
                        else
                        {
                            _LineRenderer.SetPosition(m_pointCount, target);
                            if(_LineParticles != null && m_particelsActive)
                            {
                                // Repeats the same progress in world space so that the particles
                                // stay on the drawn line.
                                Vector3 targetParticle = GetPointPoinAlogLine(Mathf.Lerp(0, Vector3.Distance(_AnimtingLine._From.position, _AnimtingLine._To.position), m_counter), _AnimtingLine._From.position, _AnimtingLine._To.position);
                                _LineParticles.Move(new Vector3(targetParticle.x, targetParticle.y, _LineParticles.transform.position.z));
                            }
                        }

                    }
                    else if (_AnimationQuee.Count != 0)
                    {
                        _AnimtingLine = _AnimationQuee.Dequeue();
                        // Clones the queued segment's start transform and places it where the line
                        // actually ends, so the new segment continues from the drawn end point.
                        Transform from = Instantiate<Transform>(_AnimtingLine._From, _AnimtingLine._From.parent);
                        from.localPosition = m_pointCount == 1 ? _LineRenderer.GetPosition(0) : _LineRenderer.GetPosition(m_pointCount);
                        _AnimtingLine._From = from;
                        m_pointCount++;
                        SetDistance();
                        m_counter = 0;
                    }

                    else
                    {
                        Log.Debug($"Form {_AnimtingLine._From.position} to {_AnimtingLine._To.position}");
                        m_animate = false;
                        m_counter = 0;
                        // Counts the finished end vertex as settled, so the next AnimateLine adds
                        // a new vertex after it.
                        m_pointCount++;
                        if (m_particelsActive)
                        {
                            _LineParticles.FinishMove();
                        }
                        if (_onCompleteAnimation != null)
                        {
                            // The completion callback runs 0.8 seconds after the line finishes,
                            // through the timeout helper.
                            TimeoutSingleton.Add(0.8f, _onCompleteAnimation);
                        }
                    }
                }catch(System.Exception e)
                {
                    // Any failure during animation is reported through analytics and stops the
                    // animation, so the error is not raised again on every frame.
                    MainContext.Instance.GoogleAnalyticsV4.LogException(e.StackTrace);
                    m_animate = false;
                }
            }

        }

        /// <summary>
        /// Moves x units from from toward to. Vector3.Normalize gives a zero vector for points that
        /// coincide, so in that case the result is from.
        /// </summary>
        Vector3 GetPointPoinAlogLine(float x, Vector3 from, Vector3 to)
        {
            return x * (Vector3.Normalize(to - from)) + from;
        }

        public class Line
        {
            public Transform _From;
            public Transform _To;
        }
    }
}
