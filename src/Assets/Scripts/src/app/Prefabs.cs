/*
 * An internal set of prefab path constants with the same names and values as PrefabPaths in the
 * NordeDor UI namespace. Const strings are compiled into each place that uses them, and a path
 * edited here must also be edited there to match.
 */
namespace Assets.Scripts.src.app
{
    internal static class Prefabs
    {
        public const string ParticlesLeft = "Prefabs/ParticlesLeft";
        public const string ParticlesRight = "Prefabs/ParticlesRight";
        public const string CirclingPathParticles = "Prefabs/CirclingPathParticles";
        public const string PointsPathParticles = "Prefabs/PointsPathParticles";
        public const string StarsParticles = "Prefabs/StarsEfect";
        public const string PoolablePointGraphic = "Prefabs/PoolablePointGraphic";
        public const string PoolableStageGraphic = "Prefabs/PoolableStageGraphic";
    }
}
