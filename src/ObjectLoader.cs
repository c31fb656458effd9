/*
 * Static entry points that turn an asset path into the matching Res* wrapper through its Create
 * method. GetSpriteBySpriteHolder builds on LoadScriptableObject to read a sprite out of a
 * SpriteHolder asset.
 */
using UnityEngine;

public class ObjectLoader
{
    // 加载GameObject
    public static ResGameObject LoadGameObject(string objPath, bool createDefaultInstance = true)
    {
        // createDefaultInstance is passed straight through to ResGameObject.Create.
        ResGameObject res = ResGameObject.Create(objPath, createDefaultInstance);
        return res;
    }

    // 加载Texture2D
    public static ResTexture2D LoadTexture2D(string objPath)
    {
        ResTexture2D res = ResTexture2D.Create(objPath);
        return res;
    }

    // 加载Material
    public static ResMaterial LoadMaterial(string objPath)
    {
        ResMaterial res = ResMaterial.Create(objPath);
        return res;
    }

    // 加载TextAsset
    public static ResTextAsset LoadTextAsset(string objPath)
    {
        ResTextAsset res = ResTextAsset.Create(objPath);
        return res;
    }

    // 加载Sprite，仅限于解包后的Texture
    public static ResSprite LoadSprite(string objPath)
    {
        ResSprite res = ResSprite.Create(objPath);
        return res;
    }

    public static ResScriptableObject LoadScriptableObject(string objPath)
    {
        ResScriptableObject res = ResScriptableObject.Create(objPath);
        return res;
    }

    /// <summary>
    /// Returns null when the resource or its SpriteHolder is missing; the wrapper is destroyed on
    /// both paths, and the sprite is read from the SpriteHolder after that.
    /// </summary>
    public static Sprite GetSpriteBySpriteHolder(string objPath)
    {
        ResScriptableObject res = ObjectLoader.LoadScriptableObject(objPath);
        if (res != null)
        {
            SpriteHolder sh = res.GetScriptableObject<SpriteHolder>();
            if (null != sh)
            {
                res.Destroy();
                return sh.pSprite;
            }
            res.Destroy();
        }

        return null;
    }
}
