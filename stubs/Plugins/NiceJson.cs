// Stand-in for the NiceJson parser: JsonNode.ParseJsonString builds JsonObject / JsonArray / JsonBasic
// nodes (parsed with System.Text.Json), read with the member indexer, enumeration and the string and
// int casts GameNews uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace NiceJson
{
    public abstract class JsonNode
    {
        // A member of an object (null when missing); only objects have members.
        public virtual JsonNode this[string key] => throw new InvalidOperationException("Not a JSON object");

        public static JsonNode ParseJsonString(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
                return From(doc.RootElement);
        }

        static JsonNode From(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    JsonObject o = new JsonObject();
                    foreach (JsonProperty p in e.EnumerateObject()) o.members[p.Name] = From(p.Value);
                    return o;
                case JsonValueKind.Array:
                    JsonArray a = new JsonArray();
                    foreach (JsonElement item in e.EnumerateArray()) a.items.Add(From(item));
                    return a;
                case JsonValueKind.String: return new JsonBasic(e.GetString());
                case JsonValueKind.Number: return new JsonBasic(e.GetDouble());
                case JsonValueKind.True: return new JsonBasic(true);
                case JsonValueKind.False: return new JsonBasic(false);
                default: return new JsonBasic(null);
            }
        }

        static object ValueOf(JsonNode n) => n is JsonBasic b ? b.value : throw new InvalidCastException("Not a JSON value");

        public static explicit operator string(JsonNode n) => n == null ? null : Convert.ToString(ValueOf(n), CultureInfo.InvariantCulture);
        public static explicit operator int(JsonNode n) => Convert.ToInt32(ValueOf(n), CultureInfo.InvariantCulture);
    }

    public class JsonBasic : JsonNode
    {
        internal readonly object value;
        public JsonBasic(object value) { this.value = value; }
        public override string ToString() => Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    public class JsonObject : JsonNode, IEnumerable<KeyValuePair<string, JsonNode>>
    {
        internal readonly Dictionary<string, JsonNode> members = new Dictionary<string, JsonNode>();
        public override JsonNode this[string key] => members.TryGetValue(key, out JsonNode n) ? n : null;
        public IEnumerator<KeyValuePair<string, JsonNode>> GetEnumerator() => members.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class JsonArray : JsonNode, IEnumerable<JsonNode>
    {
        internal readonly List<JsonNode> items = new List<JsonNode>();
        public IEnumerator<JsonNode> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
