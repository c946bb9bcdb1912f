using UnityEngine;

namespace Assets.Main.src.app.utils
{
    /// <summary>Shows the first _ItemsWidth children in a centred row, _Spacing apart, and hides the rest.</summary>
    public class AlignHelper : MonoBehaviour
    {
        public int _ItemsWidth;

        public float _Spacing = 27f;

        public void RefreshPosition()
        {
            for (var i = 0; i < transform.childCount; i++)
            {
                var child = transform.GetChild(i);
                child.gameObject.SetActive(i < _ItemsWidth);
                var position = child.localPosition;
                position.x = (i - (_ItemsWidth - 1) / 2f) * _Spacing;
                child.localPosition = position;
            }
        }
    }
}
