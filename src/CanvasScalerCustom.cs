using UnityEngine;

/// <summary>
/// Scales the main canvas from the 540x960 reference layout to the screen, and keeps the room left free at the
/// bottom (for the banner).
/// </summary>
public class CanvasScalerCustom : MonoBehaviour
{
    public const float REFERENCE_WIDTH = 540f;
    public const float REFERENCE_HEIGHT = 960f;

    public static CanvasScalerCustom Instance;

    public static Vector3? _CanvasScale;

    public float _CanvasScaleX = 1f;

    public float _ShiftYBottom;

    private void Awake()
    {
        Instance = this;
        Refresh();
    }

    private void Update()
    {
        Refresh();
    }

    private void Refresh()
    {
        _CanvasScaleX = Screen.width / REFERENCE_WIDTH;
        _CanvasScale = new Vector3(_CanvasScaleX, (Screen.height - _ShiftYBottom) / REFERENCE_HEIGHT, 1f);
    }
}
