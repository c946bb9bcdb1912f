/*
 * Gives one colour, alpha, sprite and material interface over whichever SpriteRenderer, Image or
 * RawImage a GameObject carries. SetGameObject must run first to bind a component. Every other
 * method checks the stored fields in the order SpriteRenderer, Image, RawImage and acts on the
 * first one that is set. When nothing is bound, the getters return neutral values (white, alpha 0,
 * a null sprite, the full 0..1 UV rect) and the setters do nothing.
 */
using Assets.External_Assets.DORDELIX;
using Assets.External_Assets.DORDELIX.core;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class RendererWrapper
{
    private Image m_Image;
    private SpriteRenderer m_SpriteRenderer;
    private RawImage m_RawImage;

    public RendererWrapper()
    {
    }

    /// <summary>
    /// A SpriteRenderer found on an earlier call is kept. The Image lookup repeats whenever no
    /// SpriteRenderer is bound, and may overwrite m_Image with null. RawImage is only looked up
    /// when both other fields are empty.
    /// </summary>
    public void SetGameObject(GameObject gameObject)
    {
        if (m_SpriteRenderer == null)
        {
            m_SpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        }
        if (m_SpriteRenderer == null)
        {
            m_Image = gameObject.GetComponent<Image>();
        }
        if (m_SpriteRenderer == null && m_Image == null)
        {
            m_RawImage = gameObject.GetComponent<RawImage>();
        }
    }

    /// <summary>
    /// Delegates to TextureHelper; for RawImage that helper always answers false.
    /// </summary>
    public bool IsSubtexture()
    {
        if (m_SpriteRenderer != null)
        {
            return TextureHelper.IsSubTexture(m_SpriteRenderer);
        }
        if (m_Image != null)
        {
            return TextureHelper.IsSubTexture(m_Image);
        }
        if (m_RawImage != null)
        {
            return TextureHelper.IsSubTexture(m_RawImage);
        }
        return false;
    }

    /// <summary>
    /// Returns x, y, width and height normalised to 0..1 of the backing texture; (0,0,1,1) stands
    /// for the whole texture.
    /// </summary>
    public Vector4 GetTextureCoords()
    {
        if (m_SpriteRenderer != null)
        {
            return TextureHelper.GetUvInAtlasVector4(m_SpriteRenderer);
        }
        if (m_Image != null)
        {
            return TextureHelper.GetUvInAtlasVector4(m_Image);
        }
        if (m_RawImage != null)
        {
            return TextureHelper.GetUvInAtlasVector4(m_RawImage);
        }
        return new Vector4(0f, 0f, 1f, 1f);
    }

    /// <summary>
    /// RawImage carries a texture rather than a sprite, so a RawImage binding also yields null
    /// here.
    /// </summary>
    public Sprite GetSprite()
    {
        if (m_SpriteRenderer != null)
        {
            return m_SpriteRenderer.sprite;
        }
        if (m_Image != null)
        {
            return m_Image.sprite;
        }
        return null;
    }

    /// <summary>
    /// A RawImage binding ignores this call; SetRawImageTexture is the way to change what it shows.
    /// </summary>
    public void SetSprite(Sprite sprite)
    {
        if (m_SpriteRenderer != null)
        {
            m_SpriteRenderer.sprite = sprite;
        }
        else if (m_Image != null)
        {
            m_Image.sprite = sprite;

        }
    }

    public bool IsRawImage()
    {
        if (m_RawImage != null)
        {
            return true;
        }
        return false;
    }

    public void SetRawImageTexture(Texture2D texture2D)
    {
        if (m_RawImage != null)
        {
            m_RawImage.texture = texture2D;
        }
    }

    public void SetColor(Color color)
    {
        if (m_SpriteRenderer != null)
        {
            m_SpriteRenderer.color = color;
        }
        else if (m_Image != null)
        {
            m_Image.color = color;
        }
        else if (m_RawImage != null)
        {
            m_RawImage.color = color;
        }
    }

    /// <summary>
    /// With no binding this yields opaque white, while GetAlpha below yields 0 for the same case.
    /// </summary>
    public Color GetColor()
    {
        if (m_SpriteRenderer != null)
        {
            return m_SpriteRenderer.color;
        }
        if (m_Image != null)
        {
            return m_Image.color;
        }
        if (m_RawImage != null)
        {
            return m_RawImage.color;
        }
        return Color.white;
    }

    public float GetAlpha()
    {
        if (m_SpriteRenderer != null)
        {
            return m_SpriteRenderer.color.a;
        }
        if (m_Image != null)
        {
            return m_Image.color.a;
        }
        if (m_RawImage != null)
        {
            return m_RawImage.color.a;
        }
        return 0f;
    }

    /// <summary>
    /// Color is a struct property, so the whole value is rebuilt from the current rgb plus the new
    /// alpha and assigned back; e.g. (1, 0.5, 0, 1) with alpha 0.3 becomes (1, 0.5, 0, 0.3).
    /// </summary>
    public void SetAlpha(float alpha)
    {
        if (m_SpriteRenderer != null)
        {
            m_SpriteRenderer.color = new Color(m_SpriteRenderer.color.r, m_SpriteRenderer.color.g, m_SpriteRenderer.color.b, alpha);
        }
        else if (m_Image != null)
        {
            m_Image.color = new Color(m_Image.color.r, m_Image.color.g, m_Image.color.b, alpha);
        }
        else if (m_RawImage != null)
        {
            m_RawImage.color = new Color(m_RawImage.color.r, m_RawImage.color.g, m_RawImage.color.b, alpha);
        }
    }

    /// <summary>
    /// SpriteRenderer takes the material through sharedMaterial, so no per-renderer copy is made;
    /// the UI components take it through their material property.
    /// </summary>
    public void SetMaterial(Material material)
    {
        if (m_SpriteRenderer != null)
        {
            m_SpriteRenderer.sharedMaterial = material;
        }
        else if (m_Image != null)
        {
            m_Image.material = material;
        }
        else if (m_RawImage != null)
        {
            m_RawImage.material = material;
        }
    }

    /// <summary>
    /// Sprites get the shared alpha-blended material from SharedMST. UI components are set to null,
    /// which makes a Graphic fall back to its own default material.
    /// </summary>
    public void SetMaterialDefault()
    {
        if (m_SpriteRenderer != null)
        {
            m_SpriteRenderer.sharedMaterial = SharedMST.Instance.MATERIAL_DEFAULT_NORMAL;
        }
        else if (m_Image != null)
        {
            m_Image.material = null;
        }
        else if (m_RawImage != null)
        {
            m_RawImage.material = null;
        }
    }

    /// <summary>
    /// True only when SetGameObject found none of the three component types.
    /// </summary>
    public bool IsEmpty()
    {
        if (m_SpriteRenderer == null && m_Image == null)
        {
            return m_RawImage == null;
        }
        return false;
    }
}
