/*
 * Reveals a list of sprite renderers one after another and then makes each one pulse in scale and
 * alpha on a repeating cycle. Apart from the initial _StartDelay, which is in seconds, every
 * timing is counted in Update calls. Show and Hide both go through Reset, which disables every
 * sprite and rebuilds one DelayTime counter record per sprite.
 */
using UnityEngine;

public class StarAnimation : MonoBehaviour
{
    public SpriteRenderer[] sprites;

    private SpriteRenderer[] spritesToAnimate;

    private DelayTime[] delayTimes;

    /// <summary>
    /// Counts the frames since the last reveal; compared with speed.
    /// </summary>
    private int m_currentSpeed;

    private int m_currentIndex;

    private bool m_show;

    public int speed = 5;

    public float _StartDelay;

    private float m_CurrentDelay;

    public float _DefaultScale = 1f;

    public float _OffsetScale = 0.25f;

    private void Start()
    {
        Show();
    }

    private void OnEnable()
    {
        Show();
    }

    /// <summary>
    /// Runs from both OnEnable and Start, so the first activation resets everything twice.
    /// </summary>
    public void Show()
    {
        m_CurrentDelay = _StartDelay;
        m_show = true;
        m_currentSpeed = 0;
        m_currentIndex = 0;
        Reset();
    }

    public void Hide()
    {
        m_show = false;
        Reset();
    }

    /// <summary>
    /// Sprite i waits 30 + 10·i frames before its first pulse (sprite 2 waits 50), pulses over 20
    /// frames, then waits 100 frames between later pulses.
    /// </summary>
    private void Reset()
    {
        spritesToAnimate = new SpriteRenderer[sprites.Length];
        delayTimes = new DelayTime[sprites.Length];
        for (int i = 0; i < sprites.Length; i++)
        {
            SpriteRenderer _spriteRenderer = sprites[i];
            _spriteRenderer.enabled = false;
            spritesToAnimate[i] = null;
            delayTimes[i] = new DelayTime();
            delayTimes[i].spriteRenderer = _spriteRenderer;
            delayTimes[i].time = 20;
            delayTimes[i].currentTime = 0;
            delayTimes[i].currentDelay = 30 + (i * 10);
            delayTimes[i].delay = 100;
        }
    }

    private void Update()
    {
        // The delay keeps counting down even while hidden.
        m_CurrentDelay -= Time.deltaTime;
        if (!m_show || (m_CurrentDelay >= 0f))
        {
            return;
        }
        // The counter runs 0..speed before each reveal, so speed 5 reveals a new sprite every 6
        // frames.
        if (m_currentIndex < sprites.Length && m_currentSpeed == speed)
        {
            sprites[m_currentIndex].enabled = true;
            // Renderer.materials returns per-renderer material instances, so these colour changes
            // do not spread to other renderers.
            foreach (Material _Material in sprites[m_currentIndex].materials)
            {
                // Starts alpha above 1 for a flash. The easing loop below halves the gap to 1 each
                // frame: 2.5 → 1.75 → 1.375.
                _Material.color = new Color(1f, 1f, 1f, 2.5f);
            }
            spritesToAnimate[m_currentIndex] = sprites[m_currentIndex];
            m_currentIndex++;
            m_currentSpeed = 0;
        }
        else
        {
            m_currentSpeed++;
        }
        for (int _index = 0; _index < spritesToAnimate.Length; _index++)
        {
            SpriteRenderer _spriteRenderer = spritesToAnimate[_index];
            if (_spriteRenderer != null)
            {
                foreach (Material _material in _spriteRenderer.materials)
                {
                    float _a = _material.color.a;
                    _a += (1f - _a) / 2f;
                    _material.color = new Color(1f, 1f, 1f, _a);
                }
            }
        }
        // Runs for every sprite, revealed or not, and after the easing loop, so during a pulse
        // this alpha replaces the eased one.
        for (int i = 0; i < delayTimes.Length; i++)
        {
            DelayTime _DelayTime = delayTimes[i];
            if (_DelayTime != null)
            {
                if (_DelayTime.currentDelay > 0)
                {
                    _DelayTime.currentDelay--;
                }
                else
                {
                    // _t is taken before the wrap below, so the last pulse frame uses t = 1.
                    // Because currentTime is incremented right after the reset, later cycles
                    // restart from 1 rather than 0.
                    float _t = (float)_DelayTime.currentTime / _DelayTime.time;
                    if (_DelayTime.currentTime == _DelayTime.time)
                    {
                        _DelayTime.currentTime = 0;
                        _DelayTime.currentDelay = _DelayTime.delay;
                    }
                    // sin(t·3.14) goes 0 → 1 → 0. At t = 0.5 with the defaults, scale is 1.25 and
                    // alpha is 2.
                    float _pulse = Mathf.Sin(_t * 3.14f);
                    _DelayTime.spriteRenderer.transform.localScale = new Vector3(_DefaultScale + (_pulse * _OffsetScale), _DefaultScale + (_pulse * _OffsetScale));
                    foreach (Material _Material in _DelayTime.spriteRenderer.materials)
                    {
                        _Material.color = new Color(1f, 1f, 1f, 1f + _pulse);
                    }
                    _DelayTime.currentTime += 1;
                }
            }
        }
    }
}

/// <summary>
/// Per-sprite frame counters: a countdown before the next pulse, the pulse length and its progress,
/// plus the sprite they drive.
/// </summary>
internal class DelayTime
{
    public int delay;

    public int currentDelay;

    public int time;

    public int currentTime;

    public SpriteRenderer spriteRenderer;
}
