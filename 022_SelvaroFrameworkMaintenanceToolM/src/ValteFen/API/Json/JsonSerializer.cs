using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.ValteFen.API.Json
{
    /// <summary>
    /// JSON text of [DataContract] classes, through the framework's DataContractJsonSerializer.
    /// </summary>
    public static class JsonSerializer
    {
        public static string Serialize<T>(T obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                new DataContractJsonSerializer(typeof(T)).WriteObject(ms, obj);
                // DataContractJsonSerializer writes UTF-8 by default, so the bytes are decoded as
                // UTF-8 whatever encoding the HttpClient uses.
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        public static T Deserialize<T>(string json)
        {
            // Null is read as empty text, and ReadObject rejects an empty stream with a
            // SerializationException.
            using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(json ?? "")))
            {
                // The type is taken from T, so the JSON must match T's data contract. Members
                // missing from the text keep their default values.
                return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(ms);
            }
        }
    }
}
