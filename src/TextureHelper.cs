/*
 * Static helpers that decide whether a sprite uses only part of its texture and convert a sprite's
 * pixel rect into normalised UV x, y, width and height. The RawImage overloads return fixed
 * answers: never a subtexture, and the full (0,0,1,1) rect.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextureHelper
{
    public TextureHelper()
    {
    }

    /// <summary>
    /// Counts every descendant recursively, logging each one, but not the parent itself; a parent
    /// with two children that each have one child gives 4.
    /// </summary>
    public static int CountChildren(Transform parent)
    {
        int _count = 0;
        foreach (Transform child in parent)
        {
            Debug.Log("Child: " + child);
            _count++;
            _count += CountChildren(child);
        }
        return _count;
    }

    /// <summary>
    /// A sprite counts as a subtexture when it is packed into an atlas or its rect size differs
    /// from its texture; for example, a 64×64 sprite on a 256×256 texture gives true. A null
    /// texture gives false.
    /// </summary>
    public static bool IsSubTexture(SpriteRenderer sp)
    {
        if (sp.sprite == null)
        {
            return false;
        }
        Rect _textureSize = sp.sprite.rect;
        Texture2D _mainTexture = sp.sprite.texture;
        return _mainTexture != null && (sp.sprite.packed || (_textureSize.width != _mainTexture.width) || _textureSize.height != _mainTexture.height);
    }

    public static bool IsSubTexture(RawImage image)
    {
        return false;
    }

    public static bool IsSubTexture(Image image)
    {
        if (image.sprite == null)
        {
            return false;
        }
        Rect _textureSize = image.sprite.rect;
        Texture2D _mainTexture = image.sprite.texture;
        return _mainTexture != null && (image.sprite.packed || (_textureSize.width != _mainTexture.width) || _textureSize.height != _mainTexture.height);
    }

    public static Vector4 GetUvInAtlasVector4(RawImage rawImage)
    {
        return new Vector4(0f, 0f, 1f, 1f);
    }

    public static Vector4 GetUvInAtlasVector4(SpriteRenderer spriteRenderer)
    {
        Rect _rectUV = GetUVInAtlas(spriteRenderer);
        return new Vector4(_rectUV.x, _rectUV.y, _rectUV.width, _rectUV.height);
    }

    public static Vector4 GetUvInAtlasVector4(Image image)
    {
        Rect _rectUV = GetUVInAtlas(image);
        return new Vector4(_rectUV.x, _rectUV.y, _rectUV.width, _rectUV.height);
    }

    /// <summary>
    /// Divides the pixel textureRect by the texture size; (64,128,32,32) on a 256×512 texture
    /// becomes (0.25,0.25,0.125,0.0625). It needs a sprite with a texture assigned.
    /// </summary>
    public static Rect GetUVInAtlas(SpriteRenderer spriteRenderer)
    {
        Rect _rect = spriteRenderer.sprite.textureRect;
        _rect.x /= spriteRenderer.sprite.texture.width;
        _rect.width /= spriteRenderer.sprite.texture.width;
        _rect.y /= spriteRenderer.sprite.texture.height;
        _rect.height /= spriteRenderer.sprite.texture.height;
        return _rect;
    }

    public static Rect GetUVInAtlas(Image image)
    {
        Rect _rect = image.sprite.textureRect;
        _rect.x /= image.sprite.texture.width;
        _rect.width /= image.sprite.texture.width;
        _rect.y /= image.sprite.texture.height;
        _rect.height /= image.sprite.texture.height;
        return _rect;
    }
}
