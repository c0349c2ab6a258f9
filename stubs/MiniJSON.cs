// Stand-in for MiniJSON (Calvin Rien's JSON helper): only the members Stupid Zombies calls.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text.Json;
public static class MiniJSON
{
    public static string JsonEncode(object o)
    {
        MemoryStream m = new MemoryStream();
        using (Utf8JsonWriter w = new Utf8JsonWriter(m)) Write(w, o);
        return System.Text.Encoding.UTF8.GetString(m.ToArray());
    }
    static void Write(Utf8JsonWriter w, object o)
    {
        if (o == null) w.WriteNullValue();
        else if (o is string s) w.WriteStringValue(s);
        else if (o is bool b) w.WriteBooleanValue(b);
        else if (o is IDictionary d)
        {
            w.WriteStartObject();
            foreach (DictionaryEntry e in d) { w.WritePropertyName(e.Key.ToString()); Write(w, e.Value); }
            w.WriteEndObject();
        }
        else if (o is IList l)
        {
            w.WriteStartArray();
            foreach (object x in l) Write(w, x);
            w.WriteEndArray();
        }
        else w.WriteRawValue(((IFormattable)o).ToString(null, CultureInfo.InvariantCulture));
    }
    public static object JsonDecode(string json)
    {
        try { using (JsonDocument d = JsonDocument.Parse(json)) return ToValue(d.RootElement); }
        catch (JsonException) { return null; }
    }
    static object ToValue(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                Hashtable h = new Hashtable();
                foreach (JsonProperty p in e.EnumerateObject()) h[p.Name] = ToValue(p.Value);
                return h;
            case JsonValueKind.Array:
                ArrayList a = new ArrayList();
                foreach (JsonElement x in e.EnumerateArray()) a.Add(ToValue(x));
                return a;
            case JsonValueKind.String: return e.GetString();
            case JsonValueKind.Number: return e.GetDouble();
            case JsonValueKind.True:
            case JsonValueKind.False: return e.GetBoolean();
        }
        return null;
    }
}
