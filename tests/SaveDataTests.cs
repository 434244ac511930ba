/*
 * Checks FileIO saving and loading: text, plain and secure byte round trips, list round trips, and
 * a file cycle in the default and a custom folder, plus the FastJson and PlayerPrefs wrappers. The
 * assembly attribute turns off parallel test runs because tests here and elsewhere set shared
 * statics such as FileIO's interfaces and Application's fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveDataTests
{
    private static readonly IntVector2 _size = new IntVector2(5, 7);

    private static PuzzleData Puzzle()
    {
        return new PuzzleData { gridSize = _size };
    }

    [Fact]
    public void SerializesThroughJsonPackWrapper()
    {
        string json = FileIO.Serialize(Puzzle());
        Assert.Equal(_size, FileIO.Deserialize<PuzzleData>(json).gridSize);
        // The plain byte form, decoded as UTF-8, ends with the same JSON text that Serialize gives
        // without a flag.
        Assert.EndsWith(json, Encoding.UTF8.GetString(FileIO.Serialize(Puzzle(), false)));
        foreach (bool secure in new[] { false, true })
        {
            Assert.Equal(_size, FileIO.Deserialize<PuzzleData>(FileIO.Serialize(Puzzle(), secure), secure).gridSize);
            // A default PuzzleData comes back with a 0x0 grid, and list order is kept.
            var list = new List<PuzzleData> { Puzzle(), new PuzzleData() };
            List<PuzzleData> back = FileIO.DeserializeList<PuzzleData>(FileIO.SerializeList(list, secure), secure);
            Assert.Equal(new[] { _size, new IntVector2(0, 0) }, back.ConvertAll(p => p.gridSize));
        }
        Assert.Equal(_size, FileIO.DeserializeList<PuzzleData>(FileIO.SerializeList(new List<PuzzleData> { Puzzle() }))[0].gridSize);
    }

    [Fact]
    public void SecureBytesReadWithoutSecureFail()
    {
        // Any exception type counts, because the secure form can only be read with secure set.
        Assert.ThrowsAny<Exception>(() => FileIO.Deserialize<PuzzleData>(FileIO.Serialize(Puzzle(), true), false));
    }

    [Fact]
    public void WritesReadsChecksAndDeletesFiles()
    {
        Assert.Equal(Application.persistentDataPath + "/", FileIO.GetSaveLocationPrefix());
        string custom = Directory.CreateTempSubdirectory().FullName;
        // An empty folder means the default persistent folder; both it and a custom temp folder go
        // through the same write, read, check and delete cycle.
        foreach (string folder in new[] { "", custom })
        {
            FileIO.WriteToDisk("text", "save.txt", folder);
            FileIO.WriteToDisk(new byte[] { 1, 2 }, "save.bin", folder);
            Assert.True(File.Exists(Path.Combine(folder == "" ? Application.persistentDataPath : folder, "save.bin")));
            Assert.Equal("text", FileIO.ReadFromDisk<string>("save.txt", folder));
            Assert.Equal(new byte[] { 1, 2 }, FileIO.ReadFromDisk<byte[]>("save.bin", folder));
            Assert.True(FileIO.FileExists("save.txt", folder));
            FileIO.DeleteFile("save.txt", folder);
            FileIO.DeleteFile("save.bin", folder);
            Assert.False(FileIO.FileExists("save.txt", folder));
        }
    }

    [Fact]
    public void ReadingAMissingFileThrows()
    {
        // A missing file surfaces the file system's FileNotFoundException rather than a null or
        // default value.
        Assert.Throws<FileNotFoundException>(() => FileIO.ReadFromDisk<string>("missing.txt"));
    }

    [Fact]
    public void FastJsonWrapperDecodesStringAndBytesInterchangeably()
    {
        // Swapped in for this test only; the finally block sets it back to null for the tests that
        // follow.
        FileIO.SerializerInterface = new FastJsonWrapper();
        try
        {
            string json = FileIO.Serialize(Puzzle());
            // This wrapper's secure bytes are plain UTF-8 JSON, so the text and byte forms decode
            // each other.
            byte[] bytes = FileIO.Serialize(Puzzle(), true);
            Assert.Equal(_size, FileIO.Deserialize<PuzzleData>(Encoding.UTF8.GetString(bytes)).gridSize);
            Assert.Equal(_size, FileIO.Deserialize<PuzzleData>(Encoding.UTF8.GetBytes(json), false).gridSize);
        }
        finally
        {
            FileIO.SerializerInterface = null;
        }
    }

    [Fact]
    public void PlayerPrefsWrapperKeepsFilesAsStrings()
    {
        FileIO.FileInterface = new PlayerPrefsWrapper();
        try
        {
            // The custom path is ignored, since the key is found afterwards without it.
            FileIO.WriteToDisk(FileIO.Serialize(Puzzle()), "puzzle", "ignored");
            Assert.True(FileIO.FileExists("puzzle"));
            Assert.Equal(_size, FileIO.Deserialize<PuzzleData>(FileIO.ReadFromDisk<string>("puzzle")).gridSize);
            FileIO.WriteToDisk(Encoding.UTF8.GetBytes("text"), "bytes");
            // Bytes are kept as their UTF-8 string and come back as the same bytes.
            Assert.Equal("text", PlayerPrefs.GetString("bytes"));
            Assert.Equal(Encoding.UTF8.GetBytes("text"), FileIO.ReadFromDisk<byte[]>("bytes"));
            Assert.Equal(string.Empty, FileIO.GetSaveLocationPrefix());
            // Reading the key as List<int> must throw exactly Exception, because Assert.Throws
            // checks the exact type.
            Assert.Throws<Exception>(() => FileIO.ReadFromDisk<List<int>>("puzzle"));
            FileIO.DeleteFile("puzzle");
            Assert.False(FileIO.FileExists("puzzle"));
        }
        finally
        {
            FileIO.FileInterface = null;
        }
    }
}
