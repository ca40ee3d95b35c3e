// Stand-in for the JsonFx JSON library: JsonWriter/JsonReader handed on to System.Text.Json.
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace JsonFx.Json
{
    public static class JsonWriter
    {
        internal static readonly JsonSerializerOptions Options = CreateOptions();

        static JsonSerializerOptions CreateOptions()
        {
            JsonSerializerOptions o = new JsonSerializerOptions();
            o.IncludeFields = true;
            o.Converters.Add(new JsonStringEnumConverter());
            o.Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping;
            return o;
        }

        public static string Serialize(object value)
        {
            return JsonSerializer.Serialize(value, value == null ? typeof(object) : value.GetType(), Options);
        }
    }

    public static class JsonReader
    {
        public static T Deserialize<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, JsonWriter.Options);
        }
    }
}
