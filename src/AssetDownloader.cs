using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

public class AssetDownloader
{
    /// <summary>
    /// True from the start of a download until its files are in the store.
    /// </summary>
    public volatile bool isDownloading;

    /// <summary>
    /// Copies each asset, a name with its trigger, from the asset server into folder on a worker
    /// thread, then calls onDone.
    /// </summary>
    public void Download(Dictionary<string, string> assets, string folder, Action onDone)
    {
        isDownloading = true;
        Task.Run(() =>
        {
            Directory.CreateDirectory(folder);
            foreach (KeyValuePair<string, string> asset in assets)
            {
                File.WriteAllBytes(Path.Combine(folder, asset.Key), AssetServer.GetAsset(asset.Value, asset.Key));
            }
            isDownloading = false;
            onDone();
        });
    }
}
