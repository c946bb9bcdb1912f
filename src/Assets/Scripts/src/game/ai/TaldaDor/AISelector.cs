/*
 * Picks a random engine type for difficulty 4 from a fixed list and remembers which one was chosen
 * so it can be reported.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts.src.game.ai.TaldaDor
{
    public static class AISelector
    {
        public static int _MediumIndex = 0;

        /// <summary>
        /// Fourteen entries. Positions 7 to 9 all use this namespace's AIMediumHard, and the others
        /// come from numbered MediumHard namespaces.
        /// </summary>
        public static readonly List<Type> _Ais = new List<Type>
        {
            typeof(MediumHard._1.AIMediumHard),
            typeof(MediumHard._2.AIMediumHard),
            typeof(MediumHard._3.AIMediumHard),
            typeof(MediumHard._4.AIMediumHard),
            typeof(MediumHard._5.AIMediumHard),
            typeof(MediumHard._6.AIMediumHard),
            typeof(AIMediumHard),
            typeof(AIMediumHard),
            typeof(AIMediumHard),
            typeof(MediumHard._10.AIMediumHard),
            typeof(MediumHard._11.AIMediumHard),
            typeof(MediumHard._12.AIMediumHard),
            typeof(MediumHard._13.AIMediumHard),
            typeof(MediumHard._14.AIMediumHard)
        };

        public static IAIEngine GetMediumHardAi(int width, int height, int symbolsToWin)
        {
            // UnityEngine.Random.Range with ints excludes the upper bound, so 0 to 13 covers all
            // fourteen entries. Each type needs a constructor taking width, height and
            // symbolsToWin.
            _MediumIndex = UnityEngine.Random.Range(0, 14);
            return (IAIEngine)Activator.CreateInstance(_Ais[_MediumIndex], width, height, symbolsToWin);
        }

        public static string MediumAiIndex()
        {
            // One-based index of the last pick, which is "1" before any pick.
            return (_MediumIndex + 1).ToString();
        }
    }
}
