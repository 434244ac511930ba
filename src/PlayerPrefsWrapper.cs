/// <summary>
/// This code must be inbedded in a object that holds a method
/// WriteToDisk, which writes a certain file to disk.
/// 
/// This means extrapolating IO methods such as File.WriteAllLines so that in case
/// I decide to switch aggregate towards an external store (such as Amazon, 
/// for S3 platform), the code will not have to be extrapolated. 
/// </summary>

using System;
using Serialization;
using UnityEngine;

/// <summary>
/// Stores each file as a PlayerPrefs string keyed by fileName alone; customPath plays no part.
/// </summary>
public class PlayerPrefsWrapper : IFile
{
    public void WriteToDisk(string file, string fileName, string customPath = "")
    {
        PlayerPrefs.SetString(fileName, file);
    }

    /// <summary>
    /// Bytes are kept as UTF-8 text and turned back into bytes with UTF-8 on read.
    /// </summary>
    public void WriteToDisk(byte[] file, string fileName, string customPath = "")
    {
        PlayerPrefs.SetString(fileName, StringFromBytes(file));
    }

    public T ReadFromDisk<T>(string fileName, string customPath = "") where T : class
    {

        // Only string and byte[] are supported, and any other T throws. A missing key yields the
        // PlayerPrefs default.
        if (typeof(T) == typeof(string))
        {
            return PlayerPrefs.GetString(fileName) as T;
        }
        if (typeof(T) == typeof(byte[]))
        {
            return ByteFromString(PlayerPrefs.GetString(fileName)) as T;
        }
        throw new Exception("Invalid retrieval type, can only return byte[] or string");
    }

    public string GetSaveLocationPrefix()
    {
        // No path prefix applies to preference keys.
        return string.Empty;
    }

    public bool CheckFileExists(string fileName, string customPath = "")
    {
        return PlayerPrefs.HasKey(fileName);
    }

    public void DeleteFile(string fileName, string customPath = "")
    {
        if (CheckFileExists(fileName, customPath))
        {
            PlayerPrefs.DeleteKey(fileName);
        }
    }

    private byte[] ByteFromString(string input)
    {
        return System.Text.Encoding.UTF8.GetBytes(input);
    }

    private string StringFromBytes(byte[] bytes)
    {
        return System.Text.Encoding.UTF8.GetString(bytes);
    }
}
