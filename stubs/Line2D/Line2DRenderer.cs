// Stand-in for the Line2D plug-in (namespace Line2D, a project-modified copy with Init2/Apply2): the renderer keeps
// its points (a new line has two, start and end, as one made from the menu does); nothing is drawn, so building and
// applying the mesh does nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Line2D
{
    [Serializable]
    public class Line2DPoint
    {
        public Vector3 pos;
    }

    public class Line2DRenderer : MonoBehaviour
    {
        public List<Line2DPoint> points = new List<Line2DPoint> { new Line2DPoint(), new Line2DPoint() };

        /// <summary>Builds the line's mesh from the points (nothing to build here).</summary>
        public void Init()
        {
        }

        /// <summary>Builds the second pass of the line's mesh (nothing to build here).</summary>
        public void Init2()
        {
        }

        /// <summary>Pushes the points to the mesh (nothing to draw here).</summary>
        public void Apply2()
        {
        }
    }
}
