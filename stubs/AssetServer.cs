// Stand-in for the game's asset server: a local folder holding each trigger's assets in a
// sub-folder named by the trigger, such as <folder>/42/Animal_42. No network.

using System.Collections.Generic;
using System.IO;

public static class AssetServer
{
    public static string folder = Path.Combine(Directory.GetCurrentDirectory(), "AssetServer");

    /// <summary>
    /// The names of the assets held for the trigger; none when the server holds nothing for it.
    /// </summary>
    public static List<string> ListAssets(string trigger)
    {
        var names = new List<string>();
        string triggerFolder = Path.Combine(folder, trigger);
        if (Directory.Exists(triggerFolder))
        {
            foreach (string file in Directory.GetFiles(triggerFolder))
            {
                names.Add(Path.GetFileName(file));
            }
        }
        return names;
    }

    public static byte[] GetAsset(string trigger, string assetName)
    {
        return File.ReadAllBytes(Path.Combine(folder, trigger, assetName));
    }
}
