using UnityEngine;

namespace Assets.NordeDor.Unity.Framework
{
    public static class MathHelper
    {
        /// <summary>from, count points evenly along the way bent sideways by bend, then to.</summary>
        public static Vector3[] CurvePointsBetween(Vector3 from, Vector3 to, float bend, int count)
        {
            return CurvePointsBetween(from, to, new Vector2(bend, bend), count);
        }

        /// <summary>from, count points evenly along the way each bent sideways by a random amount within
        /// bendRange (x to y), then to.</summary>
        public static Vector3[] CurvePointsBetween(Vector3 from, Vector3 to, Vector2 bendRange, int count)
        {
            var points = new Vector3[count + 2];
            var direction = to - from;
            var side = new Vector3(-direction.y, direction.x, 0f).normalized;
            points[0] = from;
            for (var i = 1; i <= count; i++)
            {
                points[i] = from + direction * i / (count + 1) + side * Random.Range(bendRange.x, bendRange.y);
            }
            points[count + 1] = to;
            return points;
        }

        /// <summary>The unit vector at an angle in degrees from the x axis.</summary>
        public static Vector3 VectorFromAngle(float degrees)
        {
            var radians = degrees * Mathf.Deg2Rad;
            return new Vector3(Mathf.Cos(radians), Mathf.Sin(radians), 0f);
        }

        public static Vector3 VectorDirectionFromPosition(Vector3 from, Vector3 to)
        {
            return (to - from).normalized;
        }
    }
}
