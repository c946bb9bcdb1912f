/*
 * Records the pool item type the object was created under. Its _destroy hands the object to
 * GameObjectPool when a pool instance exists, and otherwise destroys the GameObject.
 */
using UnityEngine;



namespace Assets.NordeDor.Unity.Framework.MonoBehaviours
{
    public class PoolableGameObject : MonoBehaviour
    {


        public string _itemType { get; private set; }
        public void _init(string itemType)
        {
            _itemType = itemType;
        }

        /// <summary>
        /// Destroys this instance with pooling
        /// </summary>
        public virtual void _destroy()
        {

            if (Assets.NordeDor.Unity.Framework.Framework.GameObjectPool.Instance)
            {
                Framework.GameObjectPool.Instance._push(this);
            }
            else
            {
                Destroy(gameObject);
            }

        }
    }
}
