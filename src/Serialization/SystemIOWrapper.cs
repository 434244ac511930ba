/// <summary>
/// This code must be inbedded in a object that holds a method
/// WriteToDisk, which writes a certain file to disk.
/// 
/// This means extrapolating IO methods such as File.WriteAllLines so that in case
/// I decide to switch aggregate towards an external store (such as Amazon, 
/// for S3 platform), the code will not have to be extrapolated. 
/// </summary>

using System.IO;
using UnityEngine;

namespace Serialization
{
    /// <summary>
    /// A non-empty customPath is used as a directory with "/" appended, so "saves" and "a.dat" give
    /// "saves/a.dat". Otherwise the persistent data path is used. A null customPath throws on
    /// .Length.
    /// </summary>
    public class SystemIoWrapper : IFile
    {
        /// <summary>
        /// Shared by all instances and filled once from Application.persistentDataPath.
        /// </summary>
        private static string _saveLocationPrefix;

        #region Write Operations
        /// <summary>
        /// Creates the file, or overwrites it if it already exists.
        /// </summary>
        public void WriteToDisk(byte[] bytes, string fileName, string customPath = "")
        {
            var saveLocation = customPath.Length > 0 ? customPath + "/" : GetSaveLocationPrefix();
            File.WriteAllBytes(saveLocation + fileName, bytes);
        }

        public void WriteToDisk(string str, string fileName, string customPath = "")
        {
            var saveLocation = customPath.Length > 0 ? customPath + "/" : GetSaveLocationPrefix();
            File.WriteAllText(saveLocation + fileName, str);
        }
        #endregion

        #region Read Operations
        public T ReadFromDisk<T>(string fileName, string customPath = "") where T : class
        {
            // Any T other than string reads bytes. If T is not byte[], the as cast returns null.
            if (typeof(T) == typeof(string))
            {
                return ReadStringFromDisk(fileName, customPath) as T;
            }

            return ReadBytesFromDisk(fileName, customPath) as T;
        }

        private string ReadStringFromDisk(string fileName, string customPath = "")
        {
            var saveLocation = customPath.Length > 0 ? customPath + "/" : GetSaveLocationPrefix();
            // Throws if the file is missing, so check with CheckFileExists first.
            return File.ReadAllText(saveLocation + fileName);
        }

        private byte[] ReadBytesFromDisk(string fileName, string customPath = "")
        {
            var saveLocation = customPath.Length > 0 ? customPath + "/" : GetSaveLocationPrefix();
            return File.ReadAllBytes(saveLocation + fileName);
        }
        #endregion

        public string GetSaveLocationPrefix()
        {
            if (string.IsNullOrEmpty(_saveLocationPrefix))
            {
                _saveLocationPrefix = Application.persistentDataPath + "/";
            }

            return _saveLocationPrefix;
        }

        public bool CheckFileExists(string fileName, string customPath = "")
        {
            var saveLocation = customPath.Length > 0 ? customPath + "/" : GetSaveLocationPrefix();
            return File.Exists(saveLocation + fileName);
        }

        /// <summary>
        /// Deleting a missing file does nothing because of the existence check.
        /// </summary>
        public void DeleteFile(string fileName, string customPath = "")
        {
            var saveLocation = customPath.Length > 0 ? customPath + "/" : GetSaveLocationPrefix();
            if (CheckFileExists(fileName, customPath))
            {
                File.Delete(saveLocation + fileName);
            }
        }
    }
}
