/*
 * Extension helpers that handle Unity's overloaded null for destroyed objects, choose the destroy
 * call that suits play or edit mode, and turn anchor presets into anchor rectangles.
 */
using UnityEngine;

namespace Assets.External_Assets.Utils.extensions
{
    public static class UnityObjectExtensions
    {
        /// <summary>True for null and for a destroyed Unity object.</summary>
        public static bool IsNullOrDestroyed(this object obj)
        {
            if (ReferenceEquals(obj, null))
            {
                return true;
            }
            // Unity's == reports a destroyed object as null while the C# reference is still set,
            // so the plain reference check alone would miss it. Objects that are not Unity objects
            // fall through as not destroyed.
            var unityObject = obj as Object;
            return !ReferenceEquals(unityObject, null) && unityObject == null;
        }

        /// <summary>Destroys the object if it is there (at once in the editor, where Destroy is not allowed).</summary>
        public static void DestroySave(this GameObject obj)
        {
            if (obj.IsNullOrDestroyed())
            {
                return;
            }
            if (Application.isPlaying)
            {
                Object.Destroy(obj);
            }
            else
            {
                Object.DestroyImmediate(obj);
            }
        }

        public static void SetAnchor(this RectTransform source, AnchorPresets align, int offsetX = 0, int offsetY = 0)
        {
            // A preset not listed in the switch still gets this offset but keeps its current
            // anchors.
            source.anchoredPosition = new Vector2(offsetX, offsetY);
            switch (align)
            {
                case AnchorPresets.TopLeft: SetAnchors(source, 0, 1, 0, 1); break;
                case AnchorPresets.TopCenter: SetAnchors(source, 0.5f, 1, 0.5f, 1); break;
                case AnchorPresets.TopRight: SetAnchors(source, 1, 1, 1, 1); break;
                case AnchorPresets.MiddleLeft: SetAnchors(source, 0, 0.5f, 0, 0.5f); break;
                case AnchorPresets.MiddleCenter: SetAnchors(source, 0.5f, 0.5f, 0.5f, 0.5f); break;
                case AnchorPresets.MiddleRight: SetAnchors(source, 1, 0.5f, 1, 0.5f); break;
                case AnchorPresets.BottomLeft: SetAnchors(source, 0, 0, 0, 0); break;
                case AnchorPresets.BottonCenter: SetAnchors(source, 0.5f, 0, 0.5f, 0); break;
                case AnchorPresets.BottomRight: SetAnchors(source, 1, 0, 1, 0); break;
                // This gives the same anchors as HorStretchBottom below: full width along the
                // bottom edge.
                case AnchorPresets.BottomStretch: SetAnchors(source, 0, 0, 1, 0); break;
                case AnchorPresets.HorStretchTop: SetAnchors(source, 0, 1, 1, 1); break;
                case AnchorPresets.HorStretchMiddle: SetAnchors(source, 0, 0.5f, 1, 0.5f); break;
                case AnchorPresets.HorStretchBottom: SetAnchors(source, 0, 0, 1, 0); break;
                case AnchorPresets.VertStretchLeft: SetAnchors(source, 0, 0, 0, 1); break;
                case AnchorPresets.VertStretchCenter: SetAnchors(source, 0.5f, 0, 0.5f, 1); break;
                case AnchorPresets.VertStretchRight: SetAnchors(source, 1, 0, 1, 1); break;
                case AnchorPresets.StretchAll: SetAnchors(source, 0, 0, 1, 1); break;
            }
        }

        /// <summary>
        /// Min and max are corners of the anchor rectangle in 0..1 units of the parent. Equal
        /// corners pin the child to a point; different corners stretch it.
        /// </summary>
        private static void SetAnchors(RectTransform source, float minX, float minY, float maxX, float maxY)
        {
            source.anchorMin = new Vector2(minX, minY);
            source.anchorMax = new Vector2(maxX, maxY);
        }
    }
}
