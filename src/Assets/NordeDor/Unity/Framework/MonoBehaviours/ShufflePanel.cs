/*
 * Animates a random shuffle of the assigned transforms. Each of _Shuffles rounds picks two
 * distinct indexes and swaps their local positions along curved DOTween paths. It waits
 * _AnimationTime between rounds, then calls an optional callback. The array itself is never
 * reordered; only the objects' positions change.
 */
using System.Linq;
using UnityEngine;
using System.Collections;
using System;
using Assets.NordeDor.Unity.Framework.GameModels;
using Assets.Main.EditorAtributes;

using DG.Tweening;

namespace Assets.NordeDor.Unity.Framework.MonoBehaviours
{
    public class ShufflePanel : MonoBehaviour, IInspectable
    {
        public Transform[] _ShuffleObjects;
        public float _AnimationTime = .4f;
        public float _BounceScale = 10;
        public int _Shuffles = 5;

        
        /// <summary>
        /// Inspector button entry point, which runs the shuffle with no callback.
        /// </summary>
        [ShowAsButton("", "Shuffle")]
        public void Shuffle()
        {
            StartCoroutine(ShuffleCourutine());
        }
        public void Shuffle(Action finishedCallback)
        {
            StartCoroutine(ShuffleCourutine(finishedCallback));
        }

        IEnumerator ShuffleCourutine(Action finishedCallback = null)
        {
            
            // With fewer than two objects no round runs and the callback fires at once. Without
            // that check the distinct-index retry below could never end.
            for (int i = 0; i < _Shuffles && _ShuffleObjects.Length > 1; i++)
            {
                int from = UnityEngine.Random.Range(0, _ShuffleObjects.Length);
                int to = UnityEngine.Random.Range(0, _ShuffleObjects.Length);
                while (from == to)
                {
                    to = UnityEngine.Random.Range(0, _ShuffleObjects.Length);
                }
                Switch(_ShuffleObjects[from], _ShuffleObjects[to]);


                // Waiting the animation time keeps a new swap from starting on an object that is
                // still moving.
                yield return new WaitForSeconds(_AnimationTime);

            }


            if (finishedCallback != null)
            {
                finishedCallback();
            }

        }

        void Switch(Transform from, Transform to)
        {
            // Both targets are read before either tween starts, so the two objects trade positions
            // exactly.
            var pos1 = from.localPosition;
            var pos2 = to.localPosition;

            Sequence mySequence = DOTween.Sequence();
            // Both paths get a bend of -10 * _BounceScale from MathHelper.CurvePointsBetween (-100
            // by default), and Join runs the second tween alongside the first.
            mySequence
            .Append(from.DOLocalPath(MathHelper.CurvePointsBetween(from.localPosition, pos2, -10 * _BounceScale, 1), _AnimationTime, DG.Tweening.PathType.CatmullRom))
            .Join(to.DOLocalPath(MathHelper.CurvePointsBetween(to.localPosition, pos1, -10 * _BounceScale, 1), _AnimationTime, DG.Tweening.PathType.CatmullRom))
            .Play();
        }
    }
}
