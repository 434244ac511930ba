using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The local asset store: the folder Assets in the persistent data path, where an asset is a file
/// named by its asset name, or for a group such as QpPuzzles_03 a folder of such files.
/// </summary>
public class AssetLibrary
{
    private string Folder
    {
        get
        {
            return Path.Combine(Application.persistentDataPath, "Assets");
        }
    }

    public bool AssetExists(string assetName)
    {
        string path = Path.Combine(Folder, assetName);
        return File.Exists(path) || Directory.Exists(path);
    }

    /// <summary>
    /// A TextAsset holds the file's bytes; any other asset is a blank placeholder carrying the name.
    /// Null when the asset is absent.
    /// </summary>
    public T Load<T>(string assetName) where T : UnityEngine.Object, new()
    {
        string path = Path.Combine(Folder, assetName);
        if (!File.Exists(path))
        {
            return null;
        }

        var asset = new T { name = assetName };
        var textAsset = asset as TextAsset;
        if (textAsset != null)
        {
            textAsset.bytes = File.ReadAllBytes(path);
        }
        return asset;
    }

    /// <summary>
    /// Every file of the group's folder as a TextAsset, in ordinal name order; none when absent.
    /// </summary>
    public List<TextAsset> Load(string groupName)
    {
        var assets = new List<TextAsset>();
        string folder = Path.Combine(Folder, groupName);
        if (!Directory.Exists(folder))
        {
            return assets;
        }

        string[] files = Directory.GetFiles(folder);
        Array.Sort(files, StringComparer.Ordinal);
        foreach (string file in files)
        {
            assets.Add(new TextAsset { name = Path.GetFileName(file), bytes = File.ReadAllBytes(file) });
        }
        return assets;
    }

    public bool IsDownloadRequired()
    {
        return MissingAssets().Count > 0;
    }

    /// <summary>
    /// Downloads the missing assets on a worker thread, then calls onDone there.
    /// </summary>
    public void Download(Action onDone)
    {
        ParseModule.AssetDownloader.Download(MissingAssets(), Folder, onDone);
    }

    /// <summary>
    /// The assets that the asset server holds for a manual trigger and the store lacks, each
    /// name with its trigger.
    /// </summary>
    private Dictionary<string, string> MissingAssets()
    {
        var missing = new Dictionary<string, string>();
        foreach (string trigger in ParseModule.AssetTrigger.ManualTriggers)
        {
            foreach (string assetName in AssetServer.ListAssets(trigger))
            {
                if (!AssetExists(assetName))
                {
                    missing[assetName] = trigger;
                }
            }
        }
        return missing;
    }
}
