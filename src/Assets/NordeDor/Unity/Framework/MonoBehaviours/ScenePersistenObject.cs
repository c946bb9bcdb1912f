/*
 * Keeps the first instance alive across scene loads and destroys any later copy, such as one a
 * reloaded scene brings, so only one remains.
 */
using UnityEngine;

namespace Assets.NordeDor.Unity.Framework.MonoBehaviours
{
    public class ScenePersistenObject : MonoBehaviour
    {
        public static ScenePersistenObject _Instance;

        void Awake()
        {
            if (_Instance != null)
            {
                Destroy(gameObject);
                return;
            }
            DontDestroyOnLoad(gameObject);
            _Instance = this;
        }
    }
}
