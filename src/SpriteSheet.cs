/*
 * Plays an array of sprites as a frame animation through a RendererWrapper bound to this object.
 * Update2 advances a fractional frame time by delta time × _Fps and shows the whole-number frame.
 * A negative _StartFrame starts at a random frame. A non-looping clip stops on its last frame, and
 * can then blank the sprite or deactivate the object. When an active DynamicMaterial sits on the
 * object, its material is reapplied on every frame change.
 */
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

[ExecuteInEditMode]
[AddComponentMenu("SpriteSheet")]
public class SpriteSheet : UpdateInEditor
{
    private RendererWrapper m_spriteRenderer;
    public Sprite[] m_Sprites;

    public bool _EndFrameDisable;

    public bool _EndFrameSetActiveFalse;

    public int _Fps = 30;

    public bool _Loop = true;

    public int _StartFrame;

    private DynamicMaterial m_DynamicMaterial;

    private float m_CurrentTime;

    private bool m_Completed;

    public bool _IsPlaying;

    private int m_lastIndex = -1;

    private bool m_Filled;

    /// <summary>
    /// Expects an Image on this object: GetComponent returns null without one, and reading its name
    /// then throws. SetGameObject still prefers a SpriteRenderer on the same object if one exists.
    /// </summary>
    private void Start()
    {
        m_spriteRenderer = new RendererWrapper();
        Image _immageTest = gameObject.GetComponent<Image>();
        Log.Debug("immage " + _immageTest.name);
        m_spriteRenderer.SetGameObject(gameObject.GetComponent<Image>().gameObject);
        m_DynamicMaterial = GetComponent<DynamicMaterial>();
    }

    /// <summary>
    /// On first activation Unity calls OnEnable before Start, so the wrapper can still be null
    /// here; GotoAndStop checks for that.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        if (!m_Completed)
        {
            SetFrame();
        }
    }

    private void SetFrame()
    {
        if (_IsPlaying)
        {
            if (_StartFrame < 0)
            {
                GotoAndPlayRandom();
            }
            else
            {
                GotoAndPlay(_StartFrame);
            }
        }
        else if (_StartFrame < 0)
        {
            GotoAndStopRandom();
        }
        else
        {
            GotoAndStop(_StartFrame);
        }
    }

    /// <summary>
    /// The frame number becomes the time value directly; Update2 then adds elapsed frames to it.
    /// </summary>
    public void GotoAndPlay(int frame)
    {
        m_Completed = false;
        _IsPlaying = true;
        m_Filled = false;
        m_CurrentTime = frame;
    }

    /// <summary>
    /// The integer Random.Range excludes its upper bound, so the pick lies in 0..Length-1.
    /// </summary>
    public void GotoAndPlayRandom()
    {
        GotoAndPlay(Random.Range(0, m_Sprites.Length));
    }

    /// <summary>
    /// frame must be a valid index into m_Sprites.
    /// </summary>
    public void GotoAndStop(int frame)
    {
        m_Completed = false;
        _IsPlaying = false;
        m_CurrentTime = frame;
        if (m_spriteRenderer != null)
        {
            m_spriteRenderer.SetSprite(m_Sprites[(int)m_CurrentTime]);
        }
    }

    public void GotoAndStopRandom()
    {
        GotoAndStop(Random.Range(0, m_Sprites.Length));
    }

    protected override void Update2()
    {
        // After a non-looping clip finishes on its last frame, any other sprite appearing on the
        // renderer restarts playback from frame 0.
        if (m_Filled && (m_spriteRenderer.GetSprite() != m_Sprites[m_Sprites.Length - 1]))
        {
            GotoAndPlay(0);
        }
        if (m_Completed || m_spriteRenderer == null || m_Sprites == null || m_Sprites.Length == 0)
        {
            return;
        }
        if (!_IsPlaying)
        {
            m_spriteRenderer.SetSprite(m_Sprites[(int)m_CurrentTime]);
            return;
        }
        // For example, at 30 fps a 0.1 s tick advances the time by 3 frames.
        m_CurrentTime += GetDeltaTime() * _Fps;
        int frame = (int)m_CurrentTime;
        if (_Loop)
        {
            // Past the last frame, looping resets to 0 and discards the fractional overshoot; with
            // 10 sprites, a time of 10.4 becomes frame 0.
            if (frame > m_Sprites.Length - 1)
            {
                m_CurrentTime = 0f;
                frame = 0;
            }
        }
        else if (frame >= m_Sprites.Length)
        {
            frame = m_Sprites.Length - 1;
            m_Completed = true;
            // m_Filled is left false when the end frame is blanked, so the restart check at the
            // top of Update2 stays off in that case.
            m_Filled = !_EndFrameDisable;
            if (_EndFrameSetActiveFalse)
            {
                gameObject.SetActive(false);
            }
            if (_EndFrameDisable)
            {
                m_spriteRenderer.SetSprite(null);
                return;
            }
        }
        // Skips redundant sprite and material assignments while the whole-number frame stays the
        // same.
        if (m_lastIndex != frame)
        {

            m_spriteRenderer.SetSprite(m_Sprites[frame]);
            if (m_DynamicMaterial != null && m_DynamicMaterial.isActiveAndEnabled)
            {
                m_spriteRenderer.SetMaterial(m_DynamicMaterial.GetMaterial());
            }
            m_lastIndex = frame;
        }
    }
}
