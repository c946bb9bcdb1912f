using UnityEngine;

namespace Assets.NordeDor.Unity.Framework.UI.ParticleEffects
{
    /// <summary>Draws the particles of this object's particle system with _Texture.</summary>
    public class ParticleSystemAdvanced : MonoBehaviour
    {
        public Texture2D _Texture;

        public void Refresh()
        {
            var particleRenderer = GetComponent<Renderer>();
            if (particleRenderer != null)
            {
                particleRenderer.material.mainTexture = _Texture;
            }
        }
    }
}
