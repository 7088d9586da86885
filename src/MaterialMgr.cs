using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Materials that show one texture each, made on first use; with cache set a texture's material
/// is kept and handed out again.
/// </summary>
public class MaterialMgr : Singleton<MaterialMgr>
{
    private Dictionary<string, Material> materials = new Dictionary<string, Material>();

    /// <summary>
    /// A material with the shader that shows the texture at path.
    /// </summary>
    public Material ObtainTextureMaterial_bw(string path, bool cache, string shaderName)
    {
        string key = shaderName + "|" + path;
        Material material;
        if (cache && materials.TryGetValue(key, out material) && material != null)
        {
            return material;
        }
        material = new Material(Shader.Find(shaderName));
        material.mainTexture = GameAssetCache.LoadTexture(path, false, true, true);
        if (cache)
        {
            materials[key] = material;
        }
        return material;
    }
}
