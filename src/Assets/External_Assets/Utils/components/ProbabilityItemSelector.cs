/*
 * Picks weighted random items, using one System.Random shared by all calls.
 */
using System.Linq;

namespace Assets.External_Assets.Utils.components
{
    public static class ProbabilityItemSelector
    {
        private static readonly System.Random m_Random = new System.Random();

        /// <summary>Picks one item with a chance proportional to its Probability.</summary>
        public static ProbabilityItem<T> Select<T>(params ProbabilityItem<T>[] items)
        {
            // Example: weights 1 and 3 sum to 4. A roll of 2.5 drops to 1.5, then to -0.5, so the
            // second item is picked.
            var roll = m_Random.NextDouble() * items.Sum(item => item.Probability);
            foreach (var item in items)
            {
                roll -= item.Probability;
                if (roll < 0)
                {
                    return item;
                }
            }
            return items.Last();
        }
    }
}
