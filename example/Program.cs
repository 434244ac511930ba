/*
 * Points the engine paths, the asset server and the terms file at one throwaway temp folder, then
 * runs FileIO saves, the three product kinds and FBPing in turn. Each step prints one line that
 * ExampleTests matches. The serializer and file interfaces swapped in for the JSON step are set
 * back to null before the product steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Facebook;
using Purchasing;
using UnityEngine;

// Saves and loads, uses each store product and checks Facebook once, on data made here in a new
// folder, and prints what came back.
string root = Directory.CreateTempSubdirectory("example").FullName;
// Set before anything reads it, because the saves, the asset store and the pack levels below all
// resolve under this path.
Application.persistentDataPath = Path.Combine(root, "persistent");
Application.dataPath = root;
AssetServer.folder = Path.Combine(root, "server");
File.WriteAllLines(Path.Combine(root, "Languages.csv"), new[] { "ANIMALNAME_Fox,Red fox", "QPPACKTITLE_Forest,Forest pack" });
var puzzle = new PuzzleData { gridSize = new IntVector2(5, 7) };

FileIO.WriteToDisk(FileIO.Serialize(puzzle, true), "puzzle.sav");
// The secure flag must match the one used to serialize, since secure bytes read as plain throw.
PuzzleData loaded = FileIO.Deserialize<PuzzleData>(FileIO.ReadFromDisk<byte[]>("puzzle.sav"), true);
Console.WriteLine("Secure save in {0}: {1}x{2}", FileIO.GetSaveLocationPrefix(), loaded.gridSize.x, loaded.gridSize.y);

FileIO.SerializerInterface = new FastJsonWrapper();
FileIO.FileInterface = new PlayerPrefsWrapper();
FileIO.WriteToDisk(FileIO.Serialize(puzzle), "puzzle");
Console.WriteLine("FastJson in PlayerPrefs: {0}", FileIO.ReadFromDisk<string>("puzzle"));
FileIO.SerializerInterface = null;
FileIO.FileInterface = null;

var animal = new AnimalProduct("animal_42", "Fox", new Dictionary<Currency, int> { { Currency.Coins, 300 } }, 42, 1, 0, null);
Directory.CreateDirectory(Path.Combine(AssetServer.folder, "42"));
// Places the animal's file in the server folder named by its unique id, which is the trigger that
// DownloadAnimal registers.
File.WriteAllBytes(Path.Combine(AssetServer.folder, "42", animal.FileName()), new byte[] { 1 });
var downloaded = new ManualResetEventSlim();
animal.DownloadAnimal(o =>
{
    Console.WriteLine("Downloaded {0}: {1}", animal.AnimalName(), o.name);
    downloaded.Set();
}, () => Console.WriteLine("No download"));
// The success callback runs on a worker thread, so waiting up to five seconds lets its line print
// before the ownership line.
downloaded.Wait(5000);
animal.Apply();
Console.WriteLine("Animal owned: {0}", animal.IsConsumed());

var pack = new QuickPlayPackProduct("pack_3", "Forest", 3, new Dictionary<Currency, int> { { Currency.Coins, 100 } }, null, false);
string group = Path.Combine(Application.persistentDataPath, "Assets", "QpPuzzles_03");
Directory.CreateDirectory(group);
// The only level file in the group, so the pack reports 1 level of size 5x7.
File.WriteAllBytes(Path.Combine(group, "1"), FileIO.Serialize(puzzle, true));
Console.WriteLine("{0}: {1} levels, {2}", pack.GetDisplayName(), pack.LevelAmount(), string.Join(", ", pack.LevelSizes()));

// Priced only in Real, so deal.price prints 199. The Owned rule makes the deal consumed once its
// one content, the pack, is owned.
var deal = new GroupedProduct("deal_1", "Starter", new Dictionary<Currency, int> { { Currency.Real, 199 } }, false,
    new List<Product> { pack }, new Dictionary<DealExpiration, int> { { DealExpiration.Owned, 0 } });
Console.WriteLine("Deal at {0} consumed before Apply: {1}", deal.price, deal.IsConsumed());
deal.Apply();
Console.WriteLine("Deal consumed after Apply: {0}", deal.IsConsumed());

Console.WriteLine("Facebook reachable: {0} ({1})", FBPing.IsReachable, FBPing.LastError);
