using UnityEngine;

namespace Assets.Line2D.Core
{
    /// <summary>The start and end width of the winning line drawn by the Line2DRenderer on this object.</summary>
    public class Line2DRendererAnimator : MonoBehaviour
    {
        public Vector2 _Width;
    }
}
