/// my implementation of serializable is anything that can be changed
/// to a string or byte[], which is portable.

using System;
using System.IO;
using MsgPack.Serialization;
using Random = UnityEngine.Random;

/// <summary>
/// 
/// SERIALIZATION
/// 
/// All the IO operations must make use of MemoryStream.
/// this means that the method MUST return a byte array.
/// 
/// </summary>
namespace Serialization
{
    public class JsonPackWrapper : ISerialize
    {
        public string Serialize(object obj)
        {
            return FastJson.Serialize(obj);
        }

        /// <summary>
        /// Order is JSON text, then MessagePack packing of that string, then optional scrambling.
        /// Deserialize undoes these steps in reverse.
        /// </summary>
        public byte[] Serialize(object obj, bool secure)
        {
            var jsonResult = FastJson.Serialize(obj);

            var byteArray = SerializeBytes<string>(jsonResult);
            return secure ? ObfuscateBytes(byteArray, true) : byteArray;
        }

        /// <summary>
        /// The secure flag must match the one used when writing, or the unscrambled bytes will not
        /// unpack.
        /// </summary>
        public T Deserialize<T>(byte[] bytes, bool secure = false)
        {
            var byteArray = secure ? ObfuscateBytes(bytes, false) : bytes;
            var serializedJsonFile = DeserializeBytes<string>(byteArray);
            return FastJson.Deserialize<T>(serializedJsonFile);
        }

        public T Deserialize<T>(string file)
        {
            return FastJson.Deserialize<T>(file);
        }

        /// <summary>
        /// Use for serializing.
        /// </summary>
        /// <typeparam name="T">Type to serialize to.</typeparam>
        /// <param name="obj">Object to serialize.</param>
        /// <returns>Byte array containing the serialized object.</returns>
        private byte[] SerializeBytes<T>(object obj)
        {
            var serializer = MessagePackSerializer.Get<T>();
            using (var stream = new MemoryStream())
            {
                serializer.Pack(stream, obj);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Use for deserializing.
        /// </summary>
        /// <typeparam name="T">Type to deserialize to.</typeparam>
        /// <param name="bytes">Byte array containing the serialized object.</param>
        /// <returns>Deserialzied object.</returns>
        private T DeserializeBytes<T>(byte[] bytes)
        {
            var serializer = MessagePackSerializer.Get<T>();
            using (var stream = new MemoryStream(bytes))
            {
                return serializer.Unpack(stream);
            }
        }

        /// <summary>
        /// We put a seeded pseudo-random key on the bytes
        /// that get stored, and remove it on load.
        /// 
        /// This is not encryption, just basic scrambling that at least makes the game
        /// require significantly more effort to hack.
        /// </summary>
        /// <param name="bytes">bytes to scramble</param>
        /// <param name="positiveRange">Is this something we are storing?</param>
        /// <returns>Scrambled bytes</returns>
        private byte[] ObfuscateBytes(byte[] bytes, bool positiveRange)
        {
            // resultBytes is the same array as bytes, so the caller's array is changed in place
            // and also returned.
            var resultBytes = bytes;
            var staticSeed = 1313;
            // A fixed seed makes every call produce the same offset sequence, which lets load undo
            // store. Setting the seed also resets UnityEngine.Random for every other user.
            Random.seed = staticSeed;
            for (int i = 0; i < bytes.Length; i++)
            {
                // Offsets 0..999 wrap modulo 256 when cast. For example, with offset 300, store
                // adds (byte)-300 = 212 and load adds (byte)300 = 44, and 212 + 44 = 256 wraps to
                // 0.
                var offset = Random.Range(0, 1000);
                if (positiveRange)
                {
                    offset *= -1;
                }
                resultBytes[i] += (byte)offset;
            }
            // Reseeds from the clock so later game randomness does not repeat the fixed sequence.
            // The tick count is truncated to int.
            Random.seed = (int)DateTime.UtcNow.Ticks;

            return resultBytes;
        }
    }
}
