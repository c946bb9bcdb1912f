/*
 * Pairs a value with its relative weight for ProbabilityItemSelector.
 */
namespace Assets.External_Assets.Utils.components
{
    public class ProbabilityItem<T>
    {
        public double Probability;

        public T Value;
    }
}
