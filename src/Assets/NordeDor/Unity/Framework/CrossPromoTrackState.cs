/*
 * Plain int constants; a stored value other than these matches none of them.
 */
namespace Assets.NordeDor.Unity.Framework
{
    /// <summary>Values of CrossPromoVO.InstallState.</summary>
    public static class CrossPromoTrackState
    {
        public const int NOTINSTALLED = -1;
        public const int INSTALLED = 1;
        public const int NOTTRACK = 2;
    }
}
