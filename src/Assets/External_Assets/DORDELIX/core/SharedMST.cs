/*
 * Holds one lazily built set of shaders, materials and gradient textures shared by the rendering
 * helpers. Instance creates the object on first access. It runs Init again whenever any of the
 * seven default or colorize materials reads as null, which also covers Materials destroyed by
 * Unity, since those compare equal to null. Init finds the shaders by name, creates the materials
 * and sets their blend factors. It also loads the gradient textures from Resources and sets them
 * to repeat.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace Assets.External_Assets.DORDELIX.core
{
    public class SharedMST
    {
        public Texture2D SHINY_GRADIENT;
        public Texture2D SHINY_GRADIENT_1;
        public Texture2D SHINY_GRADIENT_2;
        public Texture2D SHINY_GRADIENT_3;
        public Texture2D SHINY_GRADIENT_4;

        public Shader SHADER_DYNAMIC;

        public Shader SHADER_DYNAMIC_VERTEX;

        public Material MATERIAL_DEFAULT_COLORIZE_ADD;

        public Material MATERIAL_DEFAULT_COLORIZE_NONE;

        public Material MATERIAL_DEFAULT_COLORIZE_NORMAL;

        public Material MATERIAL_DEFAULT_NONE;

        public Material MATERIAL_DEFAULT_NORMAL;

        public Material MATERIAL_DEFAULT_ADD;

        public Material MATERIAL_NON_RENDER;

        public Material MATERIAL_BASIC_MASK_NORMAL;

        public Material MATERIAL_BASIC_MASK_NONE;

        public Material MATERIAL_BASIC_MASK_ADD;

        public Material MATERIAL_BASIC_TINT;

        public Material MATERIAL_DEFAULT_SPRITE;

        /// <summary>
        /// Backing store for Instance; created on first access and kept for the rest of the
        /// session.
        /// </summary>
        private static SharedMST m_instance;

        /// <summary>
        /// Assigns every field anew on each call, so a repeated Init creates fresh Material
        /// objects; references that callers already hold keep pointing at the earlier ones.
        /// </summary>
        public void Init()
        {
            SHADER_DYNAMIC = Shader.Find("ts/dynamic/DynamicShader");
            SHADER_DYNAMIC_VERTEX = Shader.Find("ts/dynamic/DynamicShaderVertex");

            MATERIAL_DEFAULT_SPRITE = new Material(Shader.Find("Sprites/Default"));
            MATERIAL_DEFAULT_NONE = new Material(Shader.Find("ts/fast/SpriteNone"));
            MATERIAL_DEFAULT_NORMAL = new Material(Shader.Find("ts/fast/SpriteAlpha"));
            MATERIAL_DEFAULT_ADD = new Material(Shader.Find("ts/fast/SpriteAdd"));

            // The three colorize materials share one shader and differ only in the blend factors
            // set below; the same holds for the three BasicMask materials.
            MATERIAL_DEFAULT_COLORIZE_ADD = new Material(Shader.Find("ts/dynamic/ColorizeAdd"));
            MATERIAL_DEFAULT_COLORIZE_NONE = new Material(Shader.Find("ts/dynamic/ColorizeAdd"));
            MATERIAL_DEFAULT_COLORIZE_NORMAL = new Material(Shader.Find("ts/dynamic/ColorizeAdd"));

            MATERIAL_BASIC_MASK_NORMAL = new Material(Shader.Find("ts/dynamic/BasicMask"));
            MATERIAL_BASIC_MASK_NONE = new Material(Shader.Find("ts/dynamic/BasicMask"));
            MATERIAL_BASIC_MASK_ADD = new Material(Shader.Find("ts/dynamic/BasicMask"));

            MATERIAL_NON_RENDER = new Material(Shader.Find("ts/fast/NonRender"));

            // The blend factors are stored as BlendMode enum values cast to int. The pairs are:
            // SrcAlpha with OneMinusSrcAlpha for normal alpha blending; SrcAlpha with One, which
            // adds onto what is already drawn; and SrcColor with Zero, which discards the
            // destination colour.
            MATERIAL_BASIC_MASK_NORMAL.SetInt("MySrcMode", (int)BlendMode.SrcAlpha);
            MATERIAL_BASIC_MASK_NORMAL.SetInt("MyDstMode", (int)BlendMode.OneMinusSrcAlpha);

            MATERIAL_BASIC_MASK_NONE.SetInt("MySrcMode", (int)BlendMode.SrcColor);
            MATERIAL_BASIC_MASK_NONE.SetInt("MyDstMode", (int)BlendMode.Zero);
            // Only the "none" mask material gets this keyword; its normal and add counterparts
            // render without it.
            MATERIAL_BASIC_MASK_NONE.EnableKeyword("MASK_ADV");

            MATERIAL_BASIC_MASK_ADD.SetInt("MySrcMode", (int)BlendMode.SrcAlpha);
            MATERIAL_BASIC_MASK_ADD.SetInt("MyDstMode", (int)BlendMode.One);

            MATERIAL_DEFAULT_COLORIZE_NORMAL.SetInt("MySrcMode", (int)BlendMode.SrcAlpha);
            MATERIAL_DEFAULT_COLORIZE_NORMAL.SetInt("MyDstMode", (int)BlendMode.OneMinusSrcAlpha);

            MATERIAL_DEFAULT_COLORIZE_NONE.SetInt("MySrcMode", (int)BlendMode.SrcColor);
            MATERIAL_DEFAULT_COLORIZE_NONE.SetInt("MyDstMode", (int)BlendMode.Zero);

            MATERIAL_DEFAULT_COLORIZE_ADD.SetInt("MySrcMode", (int)BlendMode.SrcAlpha);
            MATERIAL_DEFAULT_COLORIZE_ADD.SetInt("MyDstMode", (int)BlendMode.One);

            // Resources.Load returns null for a missing asset and "as" yields null for a
            // non-texture, so in either case the wrapMode line after it throws a
            // NullReferenceException.
            SHINY_GRADIENT = Resources.Load("TSGradient") as Texture2D;
            // Repeat wrapping lets UV coordinates beyond 0..1 tile the gradient instead of
            // clamping to its edge colour.
            SHINY_GRADIENT.wrapMode = TextureWrapMode.Repeat;

            SHINY_GRADIENT_1 = Resources.Load("TSGradient1") as Texture2D;
            SHINY_GRADIENT_1.wrapMode = TextureWrapMode.Repeat;

            SHINY_GRADIENT_2 = Resources.Load("TSGradient2") as Texture2D;
            SHINY_GRADIENT_2.wrapMode = TextureWrapMode.Repeat;

            SHINY_GRADIENT_3 = Resources.Load("TSGradient3") as Texture2D;
            SHINY_GRADIENT_3.wrapMode = TextureWrapMode.Repeat;
        }

        /// <summary>
        /// Re-initialises based on the seven default and colorize materials only; the mask, tint
        /// and non-render materials and the gradient textures are not checked.
        /// </summary>
        public static SharedMST Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new SharedMST();
                }
                if (m_instance.MATERIAL_DEFAULT_SPRITE == null ||
                m_instance.MATERIAL_DEFAULT_NONE == null ||
                m_instance.MATERIAL_DEFAULT_NORMAL == null ||
                m_instance.MATERIAL_DEFAULT_ADD == null ||
                m_instance.MATERIAL_DEFAULT_COLORIZE_ADD == null ||
                m_instance.MATERIAL_DEFAULT_COLORIZE_NONE == null ||
                m_instance.MATERIAL_DEFAULT_COLORIZE_NORMAL == null)
                {
                    m_instance.Init();
                }
                return m_instance;
            }
        }
    }
}
