/*
 * Random extension on lists: default(T) for null or empty lists, otherwise Randomizer picks from a
 * copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.src.game.ai.TaldaDor
{
    public static class ExtensionClass
    {
        public static T Random<T>(this IList<T> myList)
        {
            if (myList == null || myList.Count < 1)
                return default(T);

            return Randomizer.RandomFromList(myList.ToList());
        }
    }
}
