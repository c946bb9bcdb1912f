/*
 * Animates an integer shown in a Text from its current value to a new one, one unit per step,
 * spread over _AnimationTime. AddCount and SetNewCount read the start from the text and set the
 * target, interval and direction. Update then steps the shown value and reports the remaining
 * difference to the change callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.NordeDor.Unity.Framework.UI
{
    [RequireComponent(typeof (Text))]
    public class CountingTextAnimation : MonoBehaviour
    {
        private Text m_Text;
        public float _AnimationTime;

        public bool _Lerp;

        private int m_newCount;
        private int m_previusCount;
        private int m_difference;
        private bool m_animate;
        private float m_interval;
        private float m_animationTime;
        private bool m_increase;

        private Action<int> m_changeCallback;

        public Text _Text
        {
            get
            {
                // Fetches the Text lazily, so the property works even before Awake.
                m_Text = m_Text ?? GetComponent<Text>();
                return m_Text;
            }

            set { m_Text = value; }
        }

        public string text
        {
            get { return _Text.text; }
            set { _Text.text = value; }
        }

        /// <summary>
        /// Reads m_Text directly, so it relies on Awake or _Text having set it. Non-numeric text
        /// counts as 0.
        /// </summary>
        public int _Count
        {
            get
            {
                int count;
                if (Int32.TryParse(m_Text.text, out count)) return count;
                return 0;
            }
        }

        private void Awake()
        {
            m_Text = GetComponent<Text>();
        }

        public CountingTextAnimation AddChangeCallback(Action<int> action)
        {
            m_changeCallback = action;
            return this;
        }

        public void AddCount(int count, bool animate = false)
        {
            int previousCount;
            // Does nothing at all when the text is not an integer.
            if (Int32.TryParse(_Text.text, out previousCount))
            {
                if (animate)
                {
                    m_previusCount = previousCount;
                    m_newCount = m_previusCount + count;

                    m_increase = count > 0;

                    m_difference = Math.Abs(count);
                    // The interval is fixed from the starting difference. With count 0,
                    // Difference() is already 0, and Update ends the animation on its first check.
                    m_interval = AnimationTime()/m_difference;
                    m_animationTime = 0;
                    m_animate = true;
                }
                else
                {
                    _Text.text = (previousCount + count).ToString();
                }
            }
        }

        public void SetNewCount(int count, bool animate = false)
        {
            if (animate)
            {
                int previousCount;
                // Animates only from numeric text to a different value. Without animation the text
                // is overwritten in every case.
                if (Int32.TryParse(_Text.text, out previousCount) && previousCount != count)
                {
                    m_previusCount = previousCount;
                    m_newCount = count;

                    m_increase = m_previusCount < m_newCount;
                    m_difference = m_increase ? m_newCount - m_previusCount : m_previusCount - m_newCount;
                    m_interval = AnimationTime()/m_difference;
                    m_animationTime = 0;
                    m_animate = true;
                }
            }
            else
            {
                _Text.text = count.ToString();
            }
        }

        private int Difference()
        {
            return m_increase ? m_newCount - m_previusCount : m_previusCount - m_newCount;
        }

        private float AnimationTime()
        {
            return _AnimationTime;
        }

        public void Stop()
        {
            m_animate = false;
            m_animationTime = 0;
        }

        private void Update()
        {
            if (m_animate)
            {
                if (Difference() != 0)
                {
                    // Example with _AnimationTime 1 and a move from 10 to 14: the interval is 0.25
                    // and the thresholds are 0, 0.25, 0.5 and 0.75. So 11 shows at once and 12, 13
                    // and 14 follow a quarter second apart, with at most one step per frame.
                    if (m_animationTime >= AnimationTime() - (m_interval*Difference()))
                    {
                        m_previusCount = m_increase ? m_previusCount + 1 : m_previusCount - 1;

                        Log.Debug(m_animationTime + " count " + m_previusCount);
                        _Text.text = m_previusCount.ToString();


                        // With _Lerp the clock moves a deltaTime fraction of the way toward
                        // _AnimationTime, so later steps come ever more slowly.
                        m_animationTime = _Lerp
                            ? Mathf.Lerp(m_animationTime, AnimationTime(), Time.deltaTime)
                            : m_animationTime + Time.deltaTime;

                        if (m_changeCallback != null)
                        {
                            // Receives the units still to go after this step, which is 0 on the
                            // final one.
                            m_changeCallback(Difference());
                        }
                    }
                    else
                    {
                        m_animationTime = _Lerp
                            ? Mathf.Lerp(m_animationTime, AnimationTime(), Time.deltaTime)
                            : m_animationTime + Time.deltaTime;
                    }
                }
                else
                {
                    m_animate = false;
                    m_animationTime = 0;
                }
            }
        }
    }
}
