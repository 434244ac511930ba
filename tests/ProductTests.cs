/*
 * Exercises the animal, quick-play pack and deal products against a fresh asset server folder and
 * terms file for each test. Products read their texts from the terms file, their art and levels
 * from the persistent Assets folder, and their ownership from the shared wallet. The wallet, path,
 * achievement and trigger sets are static and are not cleared here, so each test uses unique ids
 * and pack indexes to keep other tests' purchases out of its checks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Purchasing;
using UnityEngine;
using Xunit;

public class ProductTests
{
    /// <summary>
    /// Computed once for the class. Reading persistentDataPath creates that folder.
    /// </summary>
    private static readonly string _assets = Path.Combine(Application.persistentDataPath, "Assets");

    /// <summary>
    /// xUnit builds a new instance for each test, so before every test the store is emptied, the
    /// asset server moves to a new temp folder, and the terms file is rewritten there as the data
    /// folder.
    /// </summary>
    public ProductTests()
    {
        if (Directory.Exists(_assets))
        {
            Directory.Delete(_assets, true);
        }
        AssetServer.folder = Directory.CreateTempSubdirectory().FullName;
        Application.dataPath = AssetServer.folder;
        File.WriteAllLines(Path.Combine(Application.dataPath, "Languages.csv"), new[]
        {
            "ANIMALNAME_Fox,Red fox", "ANIMAL_Fox,fox", "QPPACKTITLE_Forest,Forest", "QPPACKDESC_3,Trees",
            "QPDEALTITLE_Starter,Starter deal", "QPDEALDESC_Starter,Two for one"
        });
    }

    private static void WriteAsset(string folder, string name, byte[] bytes)
    {
        Directory.CreateDirectory(folder);
        File.WriteAllBytes(Path.Combine(folder, name), bytes);
    }

    /// <summary>
    /// Level files are kept in FileIO's secure byte form, which the pack's size lookups read back.
    /// </summary>
    private static byte[] Puzzle(int x, int y)
    {
        return FileIO.Serialize(new PuzzleData { gridSize = new IntVector2(x, y) }, true);
    }

    /// <summary>
    /// Real is listed first, so it is the default currency and a deal built on these prices has a
    /// price of 199.
    /// </summary>
    private static Dictionary<Currency, int> Prices()
    {
        return new Dictionary<Currency, int> { { Currency.Real, 199 }, { Currency.Coins, 500 } };
    }

    private static AnimalProduct Animal(int uniqueId)
    {
        return new AnimalProduct("animal_" + uniqueId, "Fox", Prices(), uniqueId, 1, 0, null);
    }

    private static QuickPlayPackProduct Pack(int index, Dictionary<UnlockCondition, int> conditions = null)
    {
        return new QuickPlayPackProduct("pack_" + index, "Forest", index, Prices(), conditions, false);
    }

    [Fact]
    public void AnimalApplyMakesItAvailableAndOwned()
    {
        AnimalProduct animal = Animal(7);
        Assert.False(animal.IsConsumed());
        animal.Apply();
        Assert.Contains(7, PathMediator.AvailableAnimals);
        Assert.Contains(7, AchievementTriggers.UnlockedSpecialAnimals);
        Assert.True(animal.IsConsumed());
    }

    [Fact]
    public async Task DownloadAnimalTakesEachBranch()
    {
        AnimalProduct animal = Animal(42);
        GameObject got = null;
        int callbacks = 0;
        // With nothing on the server or in the store, the failure callback fires at once and
        // trigger 42 is registered.
        animal.DownloadAnimal(o => got = o, () => callbacks++);
        Assert.Equal(1, callbacks);
        Assert.Contains("42", ParseModule.AssetTrigger.ManualTriggers);

        WriteAsset(Path.Combine(AssetServer.folder, "42"), animal.FileName(), new byte[] { 1 });
        // Marks the downloader busy by hand, so even with the asset on the server the call fails
        // instead of starting a second download.
        ParseModule.AssetDownloader.isDownloading = true;
        animal.DownloadAnimal(o => got = o, () => callbacks++);
        Assert.Equal(2, callbacks);
        ParseModule.AssetDownloader.isDownloading = false;

        var downloaded = new TaskCompletionSource<GameObject>();
        // With the downloader free, the download runs on a worker thread and the success callback
        // gets the stored asset, named Animal_42.
        animal.DownloadAnimal(o => downloaded.SetResult(o), () => callbacks++);
        Assert.Equal("Animal_42", (await downloaded.Task.WaitAsync(TimeSpan.FromSeconds(5))).name);
        // The downloader clears its flag before calling onDone, so the flag is already false here.
        Assert.False(ParseModule.AssetDownloader.isDownloading);

        // The asset is now in the store, so success is called synchronously and the failure count
        // stays at 2.
        animal.DownloadAnimal(o => got = o, () => callbacks++);
        Assert.Equal("Animal_42", got.name);
        Assert.Equal(2, callbacks);
    }

    [Fact]
    public void AnimalNamesComeFromLocalizationAndItsHeadFromTheAssets()
    {
        AnimalProduct animal = Animal(5);
        // The expected texts are the terms file's lines for ANIMALNAME_Fox and ANIMAL_Fox, while
        // GetDisplayName keeps the raw name.
        Assert.Equal("Red fox", animal.AnimalName());
        Assert.Equal("fox", animal.Animal());
        Assert.Equal("Fox", animal.GetDisplayName());
        Assert.Null(animal.AnimalHead());
        WriteAsset(_assets, "animalhead_5", new byte[0]);
        Assert.Equal("animalhead_5", animal.AnimalHead().name);
    }

    [Fact]
    public void PackReadsLevelSizesFromItsBundledAsset()
    {
        foreach (int index in new[] { 3, 12 })
        {
            string group = Path.Combine(_assets, "QpPuzzles_" + index.ToString("00"));
            // Written out of order. The group is read in ordinal file name order, so a (5x7) comes
            // before b (6x8), for both QpPuzzles_03 and QpPuzzles_12.
            WriteAsset(group, "b", Puzzle(6, 8));
            WriteAsset(group, "a", Puzzle(5, 7));
            QuickPlayPackProduct pack = Pack(index);
            Assert.Equal(2, pack.LevelAmount());
            Assert.Equal(new List<string> { "5x7", "6x8" }, pack.LevelSizes());
        }
    }

    [Fact]
    public void PackLevelSizeIsZeroForAMissingLevel()
    {
        WriteAsset(_assets, "level_F_3_1", Puzzle(5, 7));
        // Single levels sit in their own store files; level 2 has none, so its size comes back as
        // 0x0.
        Assert.Equal(new IntVector2(5, 7), Pack(3).GetLevelSize(1));
        Assert.Equal(new IntVector2(0, 0), Pack(3).GetLevelSize(2));
    }

    [Fact]
    public void PackTextsArtAndApply()
    {
        QuickPlayPackProduct pack = Pack(3);
        Assert.Equal("Forest", pack.GetDisplayName());
        Assert.Equal("Trees", pack.GetDescription());
        foreach (string art in new[] { "QpIcon_3", "QpSlide_3", "QpBackground_3" })
        {
            WriteAsset(_assets, art, new byte[0]);
        }
        Assert.Equal("QpIcon_3", pack.GetIcon().name);
        Assert.Equal("QpSlide_3", pack.GetSlide().name);
        Assert.Equal("QpBackground_3", pack.GetPackBackground().name);
        pack.Apply();
        Assert.True(pack.IsConsumed());
    }

    [Fact]
    public void PackUnlocksViaStarsOnlyWithAStarsCondition()
    {
        // A StarsAdv condition of 30 gives that count; with no conditions the count is -1 and
        // stars do not unlock the pack.
        QuickPlayPackProduct starPack = Pack(4, new Dictionary<UnlockCondition, int> { { UnlockCondition.StarsAdv, 30 } });
        Assert.Equal(30, starPack.GetStarUnlockCount());
        Assert.True(starPack.UnlockedViaStars());
        Assert.Equal(-1, Pack(4).GetStarUnlockCount());
        Assert.False(Pack(4).UnlockedViaStars());
    }

    [Fact]
    public void DealIsConsumedUnderEachExpirationRule()
    {
        AnimalProduct first = Animal(100);
        AnimalProduct second = Animal(101);
        Func<DealExpiration, DateTime?, GroupedProduct> deal = (rule, date) => new GroupedProduct("deal", "Starter",
            Prices(), false, new List<Product> { first, second }, new Dictionary<DealExpiration, int> { { rule, 0 } }, date);
        Assert.False(deal(DealExpiration.Never, null).IsConsumed());
        // Under Time, no date or a future date leaves the deal unconsumed; only a past date
        // consumes it.
        Assert.False(deal(DealExpiration.Time, null).IsConsumed());
        Assert.False(deal(DealExpiration.Time, DateTime.UtcNow.AddDays(1)).IsConsumed());
        Assert.True(deal(DealExpiration.Time, DateTime.UtcNow.AddDays(-1)).IsConsumed());
        Assert.False(deal(DealExpiration.PartiallyOwned, null).IsConsumed());
        // Buying the first animal is enough for PartiallyOwned but not for Owned, which waits for
        // the second. Ids 100 and 101 are bought nowhere else.
        first.Apply();
        Assert.True(deal(DealExpiration.PartiallyOwned, null).IsConsumed());
        Assert.False(deal(DealExpiration.Owned, null).IsConsumed());
        second.Apply();
        Assert.True(deal(DealExpiration.Owned, null).IsConsumed());
    }

    [Fact]
    public void DealGrantsEveryContentAtItsDefaultPrice()
    {
        var contents = new List<Product> { Animal(200), Pack(20) };
        var deal = new GroupedProduct("deal_starter", "Starter", Prices(), true, contents,
            new Dictionary<DealExpiration, int>());
        Assert.Equal(199, deal.price);
        Assert.Equal("Starter deal", deal.GetDisplayName());
        Assert.Equal("Two for one", deal.GetDescription());
        // Apply grants every content, so both the animal and the pack report consumed afterwards.
        deal.Apply();
        Assert.All(contents, product => Assert.True(product.IsConsumed()));
        var definition = new ProductDefinition(deal.id, deal.isConsumable);
        Assert.Equal("deal_starter", definition.id);
        Assert.True(definition.isConsumable);
    }
}
