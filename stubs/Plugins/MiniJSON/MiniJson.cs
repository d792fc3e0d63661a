// Stands in for MiniJSON (class MiniJson; Facebook's copy is Facebook.MiniJSON.Json): hands on to Newtonsoft.Json and gives MiniJSON's shapes
// (Dictionary<string, object>, List<object>, string, long, double, bool, null).
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static class MiniJson
{
    /// <summary>Null for text that is not JSON, as MiniJSON answers.</summary>
    public static object Deserialize(string json)
    {
        if (json == null) return null;
        try
        {
            using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
                return ToPlain(JToken.ReadFrom(reader));
        }
        catch (JsonReaderException) { return null; }
    }

    private static object ToPlain(JToken token)
    {
        switch (token.Type)
        {
            case JTokenType.Object: return ((JObject)token).Properties().ToDictionary(p => p.Name, p => ToPlain(p.Value));
            case JTokenType.Array: return token.Select(ToPlain).ToList();
            case JTokenType.Integer: return token.Value<long>();
            case JTokenType.Float: return token.Value<double>();
            case JTokenType.Boolean: return token.Value<bool>();
            case JTokenType.Null: case JTokenType.Undefined: return null;
            default: return (string)token;
        }
    }
}
