/*
 * Contract for an object that is called back with no arguments.
 */
namespace Assets.NordeDor.Unity.Framework.MonoBehaviours
{
    public interface ICallbackReciever
    {
        void Callback();
    }
}
