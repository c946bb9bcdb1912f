/*
 * Scrolls the texture of the line renderer's second material along the line each frame.
 */
using UnityEngine;

namespace Assets.NordeDor.Unity.Framework.UI
{
    public class LightsaberEffect : MonoBehaviour
    {
        private LineRenderer m_LineRenderer;
        private float m_textureoffset = 0f;

        // Use this for initialization
		void Start ()
        {
            this.m_LineRenderer = this.GetComponent<LineRenderer>();
        }
	
		// Update is called once per frame
		void Update ()
        {
            // The offset falls 2 units per second and is wrapped by +10 once it drops below -10,
            // which keeps it within (-10, 0]. For example, -10.03 becomes -0.03.
            this.m_textureoffset -= Time.deltaTime * 2f;
            if (this.m_textureoffset < -10f)
            {
                this.m_textureoffset += 10f;
            }
            // sharedMaterials edits the shared material, so every renderer using it scrolls too.
            // Index 1 requires at least two materials.
            this.m_LineRenderer.sharedMaterials[1].SetTextureOffset("_MainTex", new Vector2(this.m_textureoffset, 0));
        }
    }
}
