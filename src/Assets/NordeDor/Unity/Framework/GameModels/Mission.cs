/*
 * Serializable mission holding an ID (default -1), a lock flag, a title and its list of Level
 * entries.
 */
using System;
using System.Collections.Generic;

namespace Assets.NordeDor.Unity.Framework.GameModels
{
	[Serializable]
    public class Mission
    {
        public int _ID = -1;
        public bool _IsLocked;

        public string _MissionTitle = "New Mission";
        public List<Level> _Levels = new List<Level>();


        /// <summary>
        /// Equality and hash use _ID alone, so missions with the same ID match in lookups even when
        /// their levels differ.
        /// </summary>
        public override bool Equals(object obj)
        {
            var mission = obj as Mission;
            if (mission == null)
                return false;
            return _ID == mission._ID;
        }

        public override int GetHashCode()
        {
            return _ID.GetHashCode();
        }

    }
}
