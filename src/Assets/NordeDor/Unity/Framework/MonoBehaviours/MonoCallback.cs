/*
 * Serializable inspector slot holding a GameObject. Call invokes Callback on the object's
 * ICallbackReciever, and does nothing if the object is null or lacks that component.
 */
using UnityEngine;

using Assets.NordeDor.Unity.Framework;


namespace Assets.NordeDor.Unity.Framework.MonoBehaviours
{
    [System.Serializable]
    public class MonoCallback
    {
        public GameObject _GameObject;

        public void Call()
        {
            if (_GameObject != null && _GameObject.GetComponent<ICallbackReciever>() != null)
            {
                _GameObject.GetComponent<ICallbackReciever>().Callback();
            }
        }
    }
}
