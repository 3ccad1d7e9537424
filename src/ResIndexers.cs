using UnityEngine;

/// <summary>
/// Holds one loaded asset bundle of AssetsLoader (sounds, prefabs, images...).
/// </summary>
public class ResIndexers
{
    private AssetBundle bundle;

    public ResIndexers(AssetBundle bundle)
    {
        this.bundle = bundle;
    }
}
