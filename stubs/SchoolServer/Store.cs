// Stand-in for the school's backend: the in-memory store, seeded from JSON, that every path reads and writes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace SchoolServer
{
    public class Store
    {
        readonly JsonObject root;

        public Store(string seed)
        {
            root = (JsonObject)Resolve(JsonNode.Parse(seed));
        }

        public object Lock => root;

        public JsonObject Settings => root["settings"] as JsonObject ?? new JsonObject();

        public JsonArray Table(string name)
        {
            if (!(root[name] is JsonArray table))
            {
                table = new JsonArray();
                root[name] = table;
            }
            return table;
        }

        public IEnumerable<JsonObject> Rows(string name) => Table(name).OfType<JsonObject>();

        public IEnumerable<JsonObject> Rows(string name, params (string Field, object Value)[] filter) =>
            Rows(name).Where(row => filter.All(f => Matches(row[f.Field], f.Value)));

        public int NextId(string field, params string[] tables) =>
            tables.SelectMany(Rows).Select(row => Number(row, field)).DefaultIfEmpty(0).Max() + 1;

        public static bool Matches(JsonNode node, object value) =>
            node != null && string.Equals(node.ToString(), Convert.ToString(value, CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase);

        public static string Text(JsonObject row, string field) => row?[field]?.ToString() ?? "";

        public static int Number(JsonObject row, string field) => int.TryParse(Text(row, field), out var n) ? n : 0;

        public static bool Flag(JsonObject row, string field) => Text(row, field).Equals("true", StringComparison.OrdinalIgnoreCase);

        public static JsonObject Copy(JsonObject row, params string[] without)
        {
            var copy = (JsonObject)row.DeepClone();
            foreach (var field in without)
            {
                copy.Remove(field);
            }
            return copy;
        }

        static JsonNode Resolve(JsonNode node)
        {
            switch (node)
            {
                case JsonObject obj:
                    foreach (var key in obj.Select(p => p.Key).ToList())
                    {
                        obj[key] = Resolve(obj[key]?.DeepClone());
                    }
                    return obj;
                case JsonArray array:
                    for (int i = 0; i < array.Count; i++)
                    {
                        array[i] = Resolve(array[i]?.DeepClone());
                    }
                    return array;
                case JsonValue value when value.TryGetValue(out string text):
                    var match = Regex.Match(text, @"^today([+-]\d+)?( \d\d:\d\d(:\d\d)?)?$");
                    var day = DateTime.Today.AddDays(match.Groups[1].Success ? int.Parse(match.Groups[1].Value) : 0);
                    return !match.Success ? value
                        : match.Groups[2].Success ? JsonValue.Create(day.Add(TimeSpan.Parse(match.Groups[2].Value.Trim())).ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture))
                        : JsonValue.Create(day.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture));
                default:
                    return node;
            }
        }
    }
}
