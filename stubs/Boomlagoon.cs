// Stand-in for the Boomlagoon JSON library, in the modified form this project uses (JsonObject, GetLong, ContainsKey); reading and writing are handed on to System.Text.Json.
using System.Buffers;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Boomlagoon.JSON;

public enum JSONValueType { String, Number, Object, Array, Boolean, Null }

public class JSONValue
{
    internal readonly long integer;
    internal readonly bool isInteger;

    public JSONValueType Type { get; }
    public string Str { get; }
    public double Number { get; }
    public JsonObject Obj { get; }
    public JSONArray Array { get; }
    public bool Boolean { get; }

    public JSONValue(string value) { Type = value == null ? JSONValueType.Null : JSONValueType.String; Str = value; }
    public JSONValue(double value) { Type = JSONValueType.Number; Number = value; }
    public JSONValue(long value) { Type = JSONValueType.Number; Number = value; integer = value; isInteger = true; }
    public JSONValue(bool value) { Type = JSONValueType.Boolean; Boolean = value; }
    public JSONValue(JsonObject value) { Type = value == null ? JSONValueType.Null : JSONValueType.Object; Obj = value; }
    public JSONValue(JSONArray value) { Type = value == null ? JSONValueType.Null : JSONValueType.Array; Array = value; }

    public static implicit operator JSONValue(string value) => new JSONValue(value);
    public static implicit operator JSONValue(double value) => new JSONValue(value);
    public static implicit operator JSONValue(long value) => new JSONValue(value);
    public static implicit operator JSONValue(bool value) => new JSONValue(value);
    public static implicit operator JSONValue(JsonObject value) => new JSONValue(value);
    public static implicit operator JSONValue(JSONArray value) => new JSONValue(value);

    internal long Long => isInteger ? integer : (long)Number;

}

public class JSONArray : IEnumerable<JSONValue>
{
    readonly List<JSONValue> values = new List<JSONValue>();

    public void Add(JSONValue value) => values.Add(value);
    public IEnumerator<JSONValue> GetEnumerator() => values.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}

public class JsonObject : IEnumerable<KeyValuePair<string, JSONValue>>
{
    readonly List<string> keys = new List<string>();
    readonly Dictionary<string, JSONValue> values = new Dictionary<string, JSONValue>();

    // Null (with an error logged) when the text is not a JSON object.
    public static JsonObject Parse(string text)
    {
        try {
            using (JsonDocument doc = JsonDocument.Parse(text ?? "")) {
                if (doc.RootElement.ValueKind == JsonValueKind.Object) return Json.Read(doc.RootElement).Obj;
                UnityEngine.Debug.LogError("JSON text is not an object: " + text);
            }
        } catch (JsonException e) {
            UnityEngine.Debug.LogError("Invalid JSON (" + e.Message + "): " + text);
        }
        return null;
    }

    // A key that is already there gets the new value in its old place.
    public void Add(string key, JSONValue value)
    {
        if (!values.ContainsKey(key)) keys.Add(key);
        values[key] = value;
    }

    public bool ContainsKey(string key) => values.ContainsKey(key);

    public string GetString(string key) => Find(key, JSONValueType.String)?.Str ?? "";
    public long GetLong(string key) => Find(key, JSONValueType.Number)?.Long ?? 0;
    public double GetNumber(string key) => Find(key, JSONValueType.Number)?.Number ?? double.NaN;
    public bool GetBoolean(string key) => Find(key, JSONValueType.Boolean)?.Boolean ?? false;
    public JsonObject GetObject(string key) => Find(key, JSONValueType.Object)?.Obj;
    public JSONArray GetArray(string key) => Find(key, JSONValueType.Array)?.Array;

    JSONValue Find(string key, JSONValueType type) =>
        values.TryGetValue(key, out JSONValue v) && v != null && v.Type == type ? v : null;

    public IEnumerator<KeyValuePair<string, JSONValue>> GetEnumerator() =>
        keys.Select(k => new KeyValuePair<string, JSONValue>(k, values[k])).GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    public override string ToString() => Json.Write(w => Json.Write(w, this));
}

static class Json
{
    internal static JSONValue Read(JsonElement e)
    {
        switch (e.ValueKind) {
            case JsonValueKind.Object:
                var obj = new JsonObject();
                foreach (JsonProperty p in e.EnumerateObject()) obj.Add(p.Name, Read(p.Value));
                return obj;
            case JsonValueKind.Array:
                var array = new JSONArray();
                foreach (JsonElement item in e.EnumerateArray()) array.Add(Read(item));
                return array;
            case JsonValueKind.String: return e.GetString();
            case JsonValueKind.Number: return e.TryGetInt64(out long l) ? new JSONValue(l) : new JSONValue(e.GetDouble());
            case JsonValueKind.True: return true;
            case JsonValueKind.False: return false;
            default: return new JSONValue((JsonObject)null);
        }
    }

    // Compact; only what JSON requires is escaped; NaN and infinities, which JSON lacks, are written as null.
    internal static string Write(System.Action<Utf8JsonWriter> write)
    {
        var buffer = new ArrayBufferWriter<byte>();
        using (var w = new Utf8JsonWriter(buffer, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping })) write(w);
        return Encoding.UTF8.GetString(buffer.WrittenSpan);
    }

    internal static void Write(Utf8JsonWriter w, JsonObject obj)
    {
        w.WriteStartObject();
        foreach (KeyValuePair<string, JSONValue> kv in obj) {
            w.WritePropertyName(kv.Key);
            Write(w, kv.Value);
        }
        w.WriteEndObject();
    }

    internal static void Write(Utf8JsonWriter w, JSONArray array)
    {
        w.WriteStartArray();
        foreach (JSONValue v in array) Write(w, v);
        w.WriteEndArray();
    }

    internal static void Write(Utf8JsonWriter w, JSONValue v)
    {
        switch (v?.Type ?? JSONValueType.Null) {
            case JSONValueType.String: w.WriteStringValue(v.Str); break;
            case JSONValueType.Number:
                if (v.isInteger) w.WriteNumberValue(v.integer);
                else if (double.IsFinite(v.Number)) w.WriteRawValue(v.Number.ToString("R", CultureInfo.InvariantCulture));
                else w.WriteNullValue();
                break;
            case JSONValueType.Boolean: w.WriteBooleanValue(v.Boolean); break;
            case JSONValueType.Object: Write(w, v.Obj); break;
            case JSONValueType.Array: Write(w, v.Array); break;
            default: w.WriteNullValue(); break;
        }
    }
}
