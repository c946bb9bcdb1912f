/*
 * Animates a RectTransform's scale, local position and rotation on every Update2 tick of the base
 * class. Scaling and moving each advance their own phase counter by scaled delta time. Each maps
 * that phase through sin(phase mod 3.14), which rises from 0 to about 1 and falls back, so the
 * value pulses between two end points. Rotation turns the target by a fixed step on each tick
 * around roationAxis.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScaleComponent : UpdateInEditor
{
    /// <summary>
    /// Phase accumulators that grow without bound; they are only reduced modulo 3.14 at the point
    /// of use.
    /// </summary>
    private float m_interator;
    private float m_moveInterator;

    [Header("Rotation")]
    public bool animateRotation;

    [Range(-36f, 36f)]
    public float _rotationSpeed;

    [Header("Scaling")]
    public bool animateScale;

    [Header("Move")]
    public bool animateMove;

    [Header("Rotation Axis")]
    public Vector3 roationAxis = new Vector3(0f, 0f, 1f);
    public RectTransform target;
    public bool scaleX = true;
    public bool scaleY = true;
    [Range(0.01f, 2f)]
    [Space(2f)]
    public float _scaleSpeed = 0.5f;
    public Vector2 scaleSize = new Vector2(1f, 1.25f);
    public bool moveX = true;
    public bool moveY = true;
    [Range(0.01f, 2f)]
    [Space(2f)]
    public float _moveSpeed = 0.5f;
    public Vector2 moveSize = new Vector2(0f, 0f);
    private Vector2 m_startingPosition = Vector2.zero;
    private bool m_positiveMove = true;

    /// <summary>
    /// Keeps the first non-zero position it sees. If the start is the origin, the field stays zero,
    /// so a later OnValidate or Awake can replace it with whatever position the target has then.
    /// </summary>
    private void SetStartingposition(Vector2 position)
    {
        if (m_startingPosition == Vector2.zero)
        {
            m_startingPosition = position;
        }
    }

    private void OnValidate()
    {
        if (target != null)
        {
            SetStartingposition(target.localPosition);
        }
    }

    /// <summary>
    /// Falls back to this object's own RectTransform, so leaving target empty animates the
    /// component's own object.
    /// </summary>
    private void Awake()
    {
        if (target == null)
        {
            target = GetComponent<RectTransform>();
        }
        SetStartingposition(target.localPosition);
    }

    protected override void Update2()
    {
        if (animateScale)
        {
            // Dividing by _scaleSpeed means smaller values pulse faster. With 0.5 the phase grows
            // by 2 per second, and one rise and fall takes about 1.57 s. The default scaleSize (1,
            // 1.25) then goes 1 → 1.25 → 1.
            m_interator += GetDeltaTime() / _scaleSpeed;
            float _t = Mathf.Sin(m_interator % 3.14f);
            float _scale = Mathf.Lerp(scaleSize.x, scaleSize.y, _t);
            if (scaleX && scaleY)
            {
                target.localScale = new Vector2(_scale, _scale);
            }
            else if (scaleX)
            {
                target.localScale = new Vector2(_scale, target.localScale.y);
            }
            else if (scaleY)
            {
                target.localScale = new Vector2(target.localScale.x, _scale);
            }
        }
        if (animateMove)
        {
            m_moveInterator += GetDeltaTime() / _moveSpeed;
            float _t2 = Mathf.Sin(m_moveInterator % 3.14f);
            // m_positiveMove swaps which end the lerp starts from. Because sin already returns to
            // 0 at the end of each half-cycle, a swap makes the target restart at the opposite
            // end.
            float _x = m_positiveMove
                ? Mathf.Lerp(m_startingPosition.x, m_startingPosition.x + moveSize.x, _t2) :
                Mathf.Lerp(m_startingPosition.x + moveSize.x, m_startingPosition.x, _t2);
            float _y = m_positiveMove ? Mathf.Lerp(m_startingPosition.y, m_startingPosition.y + moveSize.y, _t2) : Mathf.Lerp(m_startingPosition.y + moveSize.y, m_startingPosition.y, _t2);
            if (moveX && moveY)
            {
                target.localPosition = new Vector2(_x, _y);
            }
            else if (moveX)
            {
                target.localPosition = new Vector2(_x, target.localPosition.y);
            }
            else if (moveY)
            {
                target.localPosition = new Vector2(target.localPosition.x, _y);
            }
            // Flips to the reverse direction once the offset on either axis reaches moveSize.
            if (target.localPosition.x - m_startingPosition.x >= moveSize.x || target.localPosition.y - m_startingPosition.y >= moveSize.y)
            {
                m_positiveMove = false;
            }
            // Runs after the check above, so when both hold, as with the default moveSize of (0,0)
            // at the start position, the direction ends up positive.
            if (target.localPosition.x <= m_startingPosition.x || target.localPosition.y <= m_startingPosition.y)
            {
                m_positiveMove = true;
            }
        }
        if (animateRotation && _rotationSpeed != 0f)
        {
            // _rotationSpeed acts as seconds per full turn: 4 gives 90° per second, and a negative
            // value turns the other way. The zero check above keeps the division defined.
            float _angle = GetDeltaTime() * 360f / _rotationSpeed;
            target.Rotate(roationAxis.x * _angle, roationAxis.y * _angle, roationAxis.z * _angle);
        }
    }
}
