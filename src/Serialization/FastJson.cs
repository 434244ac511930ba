using Newtonsoft.Json;

namespace Serialization
{
    /// <summary>
    /// JSON text of an object's public fields and properties.
    /// </summary>
    public static class FastJson
    {
        public static string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
