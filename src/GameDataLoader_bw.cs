using UnityEngine;

/// <summary>
/// Loads data files; flag 2 marks that the update screen has taken over loading.
/// </summary>
public class GameDataLoader_bw : Singleton<GameDataLoader_bw>
{
    public int flag;

    private TextAsset loaded;

    /// <summary>
    /// The data file at a Resources path as an ExlDataAsset, or null when there is none.
    /// </summary>
    public object Load(string path)
    {
        loaded = Resources.Load(path) as TextAsset;
        return loaded == null ? null : new ExlDataAsset(new ExlData(loaded.text));
    }

    /// <summary>
    /// Frees the last loaded file once its table has been read.
    /// </summary>
    public void UnloadDataBundle()
    {
        if (loaded != null)
        {
            Resources.UnloadAsset(loaded);
            loaded = null;
        }
    }
}
