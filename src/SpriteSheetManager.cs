/*
 * Looks up sprites by name for the current scene and caches costume icon sprites that are loaded
 * on demand. Awake loads the shared sprites once into a static map that later instances reuse.
 * Init replaces the instance map with the scene's sprites merged over the shared ones. The class
 * also converts between textures and sprites.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class SpriteSheetManager : MonoInstance<SpriteSheetManager>
{
    private const string SHARED_SPRITE_PATH = "Sprites/Shared";
    /// <summary>
    /// Because this map is static, it is reloaded only when it is null or empty. ToDictionary
    /// throws if two shared sprites have the same name.
    /// </summary>
    private static Dictionary<string, Sprite> sharedSpriteDict;
    private Dictionary<string, Sprite> spriteDict;
    private Dictionary<string, Sprite> wardRobeSpriteDict;
    private Dictionary<string, Sprite> vanitySpriteDict;
    
    private LoadResourceUtil loadResourceUtil => LoadResourceUtil.Instance;
    
    protected override void Awake()
    {
        base.Awake();

        if (sharedSpriteDict.IsNullOrEmpty())
        {
            sharedSpriteDict = loadResourceUtil.LoadResourceAll<Sprite>(SHARED_SPRITE_PATH)
                .ToDictionary(sprite => sprite.name);
        }

        // Until Init runs, lookups use the shared map itself. Init builds a new dictionary, so the
        // shared one is never modified.
        spriteDict = sharedSpriteDict;

        wardRobeSpriteDict = new Dictionary<string, Sprite>();
        vanitySpriteDict = new Dictionary<string, Sprite>();
    }
    
    public void Init(string sceneName)
    {
        var resourcePath = "Sprites/" + sceneName + "SceneSprite";
        var currentDict = loadResourceUtil.LoadResourceAll<Sprite>(resourcePath).ToDictionary(sprite => sprite.name);
        // Scene entries come first in the concatenation, so on a name clash First keeps the scene
        // sprite. For sceneName "Town", the scene folder is "Sprites/TownSceneSprite".
        spriteDict = currentDict.Concat(sharedSpriteDict)
            .GroupBy(kvp => kvp.Key)
            .ToDictionary(grp => grp.Key, grp => grp.First().Value);
    }
    
    public Sprite GetWardRobeSprite(string itemPath)
    {
        return GetCostumeSpriteFromResource(itemPath, "WardRobeSprites", wardRobeSpriteDict);
    }

    public Sprite GetVanitySprite(string itemPath)
    {
        return GetCostumeSpriteFromResource(itemPath, "VanitySprites", vanitySpriteDict);
    }
    
    private Sprite GetCostumeSpriteFromResource(string itemPath, string mainFolder, Dictionary<string, Sprite> spriteCostumeData)
    {
        // The cache key is itemPath as given, but the load path is lowercased: "Hat01" loads
        // "Sprites/WardRobeSprites/Icon/hat01" and is cached under "Hat01".
        var path = $"Sprites/{mainFolder}/Icon/{itemPath.ToLower()}";
        if (!spriteCostumeData.ContainsKey(itemPath))
        {
            var sprite = loadResourceUtil.LoadResource<Sprite>(path);
            spriteCostumeData.Add(itemPath, sprite);
        }

        return spriteCostumeData[itemPath];
    }

    public Sprite GetSpriteByName(string name)
    {
        if (spriteDict.ContainsKey(name))
        {
            return spriteDict[name];
        }
        
        Debug.LogWarning($"Not found sprite with name: {name}.");
        // A missing name logs a warning and returns a new blank 2x2 sprite instead of null.
        return Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero);
    }

    public Sprite ConvertTextureToSprite(Texture2D myTexture)
    {
        var size = new Rect(0, 0, myTexture.width, myTexture.height);
        return Sprite.Create(myTexture, size, new Vector2(0, 0), 1.0f);
    }

    public Texture2D ConvertSpriteToTexture(Sprite sprite)
    {
        Texture2D texture = null;
        // When the sprite spans its whole texture, that same texture object is returned. Otherwise
        // its textureRect pixels are copied into a new texture sized to the sprite rect.
        if (Math.Abs(sprite.rect.width - sprite.texture.width) < Mathf.Epsilon && Math.Abs(sprite.rect.height - sprite.texture.height) < Mathf.Epsilon)
            texture = sprite.texture;
        else
        {
            texture = new Texture2D((int)sprite.rect.width, (int)sprite.rect.height);
            var pixels =  sprite.texture.GetPixels((int)sprite.textureRect.x, 
                (int)sprite.textureRect.y, 
                (int)sprite.textureRect.width, 
                (int)sprite.textureRect.height);
            texture.SetPixels(pixels);
            texture.Apply();
        }

        return texture;
    }
}
