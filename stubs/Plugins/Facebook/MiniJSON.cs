// Stands in for the Facebook SDK's copy of MiniJSON (Facebook.MiniJSON.Json): hands on to MiniJson.
namespace Facebook.MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json) { return MiniJson.Deserialize(json); }
    }
}
