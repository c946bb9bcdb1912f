/*
 * Wraps one material made from the shared dynamic sprite shader and writes its properties and
 * keywords. Each instance creates its own material, so setters on one instance never touch
 * another's. GetMaterial hands that same material to whatever renders with it, and since every
 * setter writes straight into it, setters can run before or after that handover. Boolean options
 * switch shader keywords through SetKeyword; numeric options set named float, vector or int
 * properties.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace Assets.External_Assets.DORDELIX.core
{
    /// <summary>
    /// One material of the dynamic sprite shader (SharedMST.SHADER_DYNAMIC) and the setters of its properties:
    /// blend mode (0 none, 1 normal, 2 additive), grey, hue, colour, brightness, contrast, shiny, clip, mask.
    /// </summary>
    public class DynamicShaderCore
    {
        private readonly Material m_Material;

        public DynamicShaderCore()
        {
            // A new material per instance, built from the shared shader, so it starts with the
            // shader's default property values.
            m_Material = new Material(SharedMST.Instance.SHADER_DYNAMIC);
        }

        public Material GetMaterial()
        {
            return m_Material;
        }

        public void SetAtlas(bool atlas)
        {
            SetKeyword("ATLAS_ON", atlas);
        }

        public void SetAtlasCoords(Vector4 coords)
        {
            m_Material.SetVector("_TexcoordAtlas", coords);
        }

        /// <summary>
        /// Mode 1 and any unknown value both fall to the default branch, the usual alpha blend.
        /// Mode 0 uses a SrcColor source factor and discards the destination. Mode 2 adds the
        /// alpha-weighted source onto what is already drawn.
        /// </summary>
        public void SetBlendMode(int mode)
        {
            switch (mode)
            {
                case 0:
                    m_Material.SetInt("MySrcMode", (int)BlendMode.SrcColor);
                    m_Material.SetInt("MyDstMode", (int)BlendMode.Zero);
                    break;
                case 2:
                    m_Material.SetInt("MySrcMode", (int)BlendMode.SrcAlpha);
                    m_Material.SetInt("MyDstMode", (int)BlendMode.One);
                    break;
                default:
                    m_Material.SetInt("MySrcMode", (int)BlendMode.SrcAlpha);
                    m_Material.SetInt("MyDstMode", (int)BlendMode.OneMinusSrcAlpha);
                    break;
            }
        }

        public void SetGrey(float grey)
        {
            m_Material.SetFloat("_Grey", grey);
        }

        public void SetHue(float hue)
        {
            m_Material.SetFloat("_Hue", hue);
        }

        /// <summary>
        /// force is stored as 1 or 0 because shader properties hold floats, not bools.
        /// </summary>
        public void SetColor(Color color, bool force)
        {
            m_Material.SetColor("_Color", color);
            m_Material.SetFloat("_ForceColor", force ? 1f : 0f);
        }

        public void SetBrightness(float brightness)
        {
            m_Material.SetFloat("_Brightness", brightness);
        }

        public void SetBrightnessMultiply(float brightness)
        {
            m_Material.SetFloat("_BrightnessM", brightness);
        }

        public void SetContrast(float contrast)
        {
            m_Material.SetFloat("_Contrast", contrast);
        }

        public void SetShiny(bool shiny)
        {
            SetKeyword("SHINY_ON", shiny);
        }

        public void SetClip(float clip)
        {
            m_Material.SetFloat("_Clip", clip);
        }

        public void SetMask(bool mask)
        {
            SetKeyword("MASK_GUI", mask);
        }

        /// <summary>
        /// Keywords select shader variants, so these options switch whole code paths in the shader
        /// rather than set a value.
        /// </summary>
        private void SetKeyword(string keyword, bool enabled)
        {
            if (enabled)
            {
                m_Material.EnableKeyword(keyword);
            }
            else
            {
                m_Material.DisableKeyword(keyword);
            }
        }
    }
}
