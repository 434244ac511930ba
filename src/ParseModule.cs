/// <summary>
/// Holds the game's shared services.
/// </summary>
public static class ParseModule
{
    /// <summary>
    /// Each instance is made once, at type initialization, so every caller shares the same wallet,
    /// store, triggers and downloader state.
    /// </summary>
    public static WalletController WalletController { get; } = new WalletController();
    public static AssetLibrary AssetLibrary { get; } = new AssetLibrary();
    public static AssetTrigger AssetTrigger { get; } = new AssetTrigger();
    public static AssetDownloader AssetDownloader { get; } = new AssetDownloader();
}
