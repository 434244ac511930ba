using System.Collections.Generic;

public class AssetTrigger
{
    /// <summary>
    /// Triggers whose assets on the asset server are to be downloaded.
    /// </summary>
    public HashSet<string> ManualTriggers { get; } = new HashSet<string>();
}
