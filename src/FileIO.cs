/*
 * Routes serialization and file storage through two swappable static backends. FastJsonWrapper
 * implements ISerialize with FastJson, turning its byte overloads into UTF-8 text and back. FileIO
 * forwards each call to SerializerInterface or FileInterface, which become JsonPackWrapper and
 * SystemIoWrapper on first read unless set earlier. The list methods apply the single-item calls
 * to each element in order. Because the backends are static, setting one changes every later call
 * from any caller.
 */
using Serialization;
using System.Collections.Generic;


public class FastJsonWrapper : ISerialize
{
    public string Serialize(object obj)
    {
        return FastJson.Serialize(obj);
    }
    public byte[] Serialize(object obj, bool secure)
    {
        var jsonResult = Serialize(obj);
        return ByteFromString(jsonResult);
    }

    public T Deserialize<T>(string file)
    {
        return FastJson.Deserialize<T>(file);
    }

    /// <summary>
    /// Works only on bytes that hold UTF-8 JSON, such as the output of Serialize(obj, secure);
    /// secure is ignored.
    /// </summary>
    public T Deserialize<T>(byte[] bytes, bool secure = false)
    {
        var json = StringFromBytes(bytes);
        return Deserialize<T>(json);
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

/// <summary>
/// 
/// FileIO
/// 
/// This is a static usable class for serializing, saving, and loading objects.
/// Unless defined, the IO is done locally, using SystemIoWrapper, and serialization uses JsonPackWrapper.
/// With this design pattern, all that needs to be done in order switch the serializer
/// or IO, is setting the previously mentioned interfaces, which will override the default ones.
/// </summary>
public static class FileIO
{
    /// <summary>
    /// Both backends are built on first use and then kept until set; setting null brings the defaults,
    /// JsonPackWrapper and SystemIoWrapper, back.
    /// </summary>
    private static ISerialize _serializerInterface;
    private static IFile _fileInterface;

    public static ISerialize SerializerInterface
    {
        get
        {
            return _serializerInterface ?? (_serializerInterface = new JsonPackWrapper());
        }
        set { _serializerInterface = value; }
    }

    public static IFile FileInterface
    {
        get
        {
            return _fileInterface ?? (_fileInterface = new SystemIoWrapper());
        }
        set { _fileInterface = value; }
    }


    #region Serializer Interface
    public static string Serialize(object obj)
    {
        return SerializerInterface.Serialize(obj);
    }

    public static byte[] Serialize(object obj, bool secure)
    {
        return SerializerInterface.Serialize(obj, secure);
    }

    public static List<string> SerializeList<T>(List<T> objs)
    {
        var list = new List<string>();
        // Output keeps input order, so index i matches objs[i]. An empty list gives an empty list,
        // and a null list throws NullReferenceException on Count.
        for (int i = 0; i < objs.Count; i++)
        {
            list.Add(Serialize(objs[i]));
        }
        return list;
    }

    public static List<byte[]> SerializeList<T>(List<T> objs, bool secure)
    {
        var list = new List<byte[]>();
        for (int i = 0; i < objs.Count; i++)
        {
            list.Add(Serialize(objs[i], secure));
        }
        return list;
    }

    public static T Deserialize<T>(string file)
    {
        return SerializerInterface.Deserialize<T>(file);
    }

    public static T Deserialize<T>(byte[] bytes, bool secure)
    {
        return SerializerInterface.Deserialize<T>(bytes, secure);
    }

    public static List<T> DeserializeList<T>(List<string> files)
    {
        var list = new List<T>();
        for (int i = 0; i < files.Count; i++)
        {
            // If one entry fails to deserialize, the exception propagates and the partly built
            // list is discarded.
            list.Add(Deserialize<T>(files[i]));
        }
        return list;
    }

    public static List<T> DeserializeList<T>(List<byte[]> bytes, bool secure)
    {
        var list = new List<T>();
        for (int i = 0; i < bytes.Count; i++)
        {
            list.Add(Deserialize<T>(bytes[i], secure));
        }
        return list;
    }
    #endregion

    #region File Interface
    /// <summary>
    /// customPath is passed through unchanged; the FileInterface backend decides what it means.
    /// </summary>
    public static void WriteToDisk(string file, string fileName, string customPath = "")
    {
        FileInterface.WriteToDisk(file, fileName, customPath);
    }

    public static void WriteToDisk(byte[] file, string fileName, string customPath = "")
    {
        FileInterface.WriteToDisk(file, fileName, customPath);
    }

    /// <summary>
    /// The class constraint lets backends return results with as; which types each backend supports
    /// is up to that backend.
    /// </summary>
    public static T ReadFromDisk<T>(string fileName, string customPath = "") where T : class
    {
        return FileInterface.ReadFromDisk<T>(fileName, customPath);
    }

    public static string GetSaveLocationPrefix()
    {
        return FileInterface.GetSaveLocationPrefix();
    }

    public static bool FileExists(string fileName, string customPath = "")
    {
        // Forwards to the backend's CheckFileExists, using the same fileName and customPath.
        return FileInterface.CheckFileExists(fileName, customPath);
    }

    public static void DeleteFile(string fileName, string customPath = "")
    {
        FileInterface.DeleteFile(fileName, customPath);
    }
    #endregion

}
