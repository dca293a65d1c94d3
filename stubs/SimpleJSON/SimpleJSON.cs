// Stand-in for the SimpleJSON library: reads JSON through System.Text.Json.
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string text)
        {
            using (JsonDocument doc = JsonDocument.Parse(text))
            {
                return new JSONNode(doc.RootElement.Clone());
            }
        }
    }

    /// <summary>
    /// One JSON value; a missing key or index gives an empty node (Value "", AsInt 0).
    /// </summary>
    public class JSONNode
    {
        internal readonly JsonElement e;

        internal JSONNode(JsonElement e)
        {
            this.e = e;
        }

        public JSONNode this[string key] =>
            new JSONNode(e.ValueKind == JsonValueKind.Object && e.TryGetProperty(key, out JsonElement v) ? v : default);

        public JSONNode this[int i] =>
            new JSONNode(e.ValueKind == JsonValueKind.Array && i >= 0 && i < e.GetArrayLength() ? e[i] : default);

        // Strings unquoted; numbers and true/false as written, e.g. "2"; anything else "".
        public string Value => e.ValueKind switch
        {
            JsonValueKind.String => e.GetString(),
            JsonValueKind.Number or JsonValueKind.True or JsonValueKind.False => e.GetRawText(),
            _ => "",
        };

        // Fractions are cut toward zero; text that is not a number gives 0.
        public int AsInt =>
            double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? (int)d : 0;

        public JSONArray AsArray => new JSONArray(e);

        public static explicit operator string(JSONNode node) => node?.Value;
    }

    /// <summary>
    /// A JSON array; any other value reads as an empty one.
    /// </summary>
    public class JSONArray : JSONNode
    {
        internal JSONArray(JsonElement e) : base(e)
        {
        }

        public int Count => e.ValueKind == JsonValueKind.Array ? e.GetArrayLength() : 0;
    }
}
