/*
 * Writes shine parameters onto a material and binds a gradient texture to its "_MainTex2" slot.
 * The gradient is picked from the shared SharedMST instance by index, unless an override texture
 * is supplied. SetSettings stores the material it was given, and Distortion and SetColorShiny
 * write to that stored material. Those two setters therefore need a prior SetSettings call, or
 * they act on a null reference.
 */
using Assets.External_Assets.DORDELIX.core;
using UnityEngine;

namespace Assets.External_Assets.DORDELIX
{
    public class ShinyWrapper
    {
        /// <summary>
        /// Set only at the end of SetSettings; the later single-value setters reuse it instead of
        /// taking a material argument.
        /// </summary>
        private Material m_Material;

        private const string _LightSize = "_LightSize";

        private const string _Intensity = "_Intensity";

        private const string _OnlyLight = "_OnlyLight";

        private const string _LightBump = "_LightBump";

        private const string _Distortion = "_Distortion";

        private const string _ColorShiny = "_ColorShiny";

        public ShinyWrapper()
        {
        }

        public void SetSettings(Material material, float LightSize, float Intensity,
            float OnlyLight, float LightBump,
            int shinyType, Color ColorShiny, Texture2D OverrideShinyType)
        {
            material.SetFloat(_LightSize, LightSize);
            material.SetFloat(_Intensity, Intensity);
            material.SetFloat(_OnlyLight, OnlyLight);

            material.SetColor(_ColorShiny, ColorShiny);


            material.SetFloat(_LightBump, LightBump);

            // Reading SharedMST.Instance here may run its Init first, which loads the gradient
            // textures.
            Texture2D shinyGradient;
            // Only 1, 2 and 3 select their own gradient; 0 and every other value, such as 4 or -1,
            // fall back to the first gradient.
            if (shinyType == 0)
            {
                shinyGradient = SharedMST.Instance.SHINY_GRADIENT;
            }
            else if (shinyType == 1)
            {
                shinyGradient = SharedMST.Instance.SHINY_GRADIENT_1;
            }
            else if (shinyType == 2)
            {
                shinyGradient = SharedMST.Instance.SHINY_GRADIENT_2;
            }
            else if (shinyType == 3)
            {
                shinyGradient = SharedMST.Instance.SHINY_GRADIENT_3;
            }
            else
            {
                shinyGradient = SharedMST.Instance.SHINY_GRADIENT;
            }

            // A non-null override replaces whatever shinyType chose, so shinyType has no effect
            // whenever an override is passed.
            if (OverrideShinyType != null)
            {
                shinyGradient = OverrideShinyType;
            }
            material.SetTexture("_MainTex2", shinyGradient);
            m_Material = material;
        }

        public void Distortion(float distortion)
        {
            m_Material.SetFloat(_Distortion, distortion);
        }

        public void SetColorShiny(Color color)
        {
            m_Material.SetColor(_ColorShiny, color);
        }
    }
}
