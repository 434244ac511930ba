// Stand-in for the MsgPack.Cli serializer that JsonPackWrapper calls, handing on to the
// MessagePack package.

using System.IO;

namespace MsgPack.Serialization
{
    public static class MessagePackSerializer
    {
        public static MessagePackSerializer<T> Get<T>()
        {
            return new MessagePackSerializer<T>();
        }
    }

    public class MessagePackSerializer<T>
    {
        public void Pack(Stream stream, object obj)
        {
            global::MessagePack.MessagePackSerializer.Serialize(stream, (T)obj);
        }

        public T Unpack(Stream stream)
        {
            return global::MessagePack.MessagePackSerializer.Deserialize<T>(stream);
        }
    }
}
