/*
 * Converts objects to text or bytes and back, with a secure flag for the byte form.
 */
namespace Serialization
{
    public interface ISerialize
    {
        string Serialize(object obj);
        byte[] Serialize(object obj, bool secure);
        T Deserialize<T>(string file);
        T Deserialize<T>(byte[] bytes, bool secure = false);
    }
}
