/*
 * Lists a level position's path stops; _HasPathStops is true when the array has any entries.
 */
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.src.app.ui
{
    public class ConstelationLevelPosition : MonoBehaviour
    {
        public Transform[] _StopsOnPath;

        public bool _HasPathStops
        {
            get { return _StopsOnPath.Any(); }
        }
    }
}
