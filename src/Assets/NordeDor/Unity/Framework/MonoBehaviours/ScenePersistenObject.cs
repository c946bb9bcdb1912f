using UnityEngine;

namespace Assets.NordeDor.Unity.Framework.MonoBehaviours
{
    public class ScenePersistenObject : MonoBehaviour
    {
        public static ScenePersistenObject _Instance;

        void Awake()
        {
            DontDestroyOnLoad(gameObject);
            _Instance = this;
        }
    }
}
