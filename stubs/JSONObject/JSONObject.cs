// Stand-in for the JSONObject library: reads JSON text (parsed with System.Text.Json) into nested entries.
using System.Linq;
using System.Text.Json;

public class JSONObject
{
    readonly JsonElement element;
    readonly bool valid;

    public JSONObject(string text)
    {
        try
        {
            using (JsonDocument doc = JsonDocument.Parse(text))
                element = doc.RootElement.Clone();
            valid = true;
        }
        catch (JsonException)
        {
        }
    }

    JSONObject(JsonElement element)
    {
        this.element = element;
        valid = true;
    }

    /// <summary>Entries of an array or fields of an object; -1 for anything else.</summary>
    public int Count
    {
        get
        {
            if (!valid) return -1;
            if (element.ValueKind == JsonValueKind.Array) return element.GetArrayLength();
            if (element.ValueKind == JsonValueKind.Object) return element.EnumerateObject().Count();
            return -1;
        }
    }

    public JSONObject this[int index]
    {
        get
        {
            if (valid && element.ValueKind == JsonValueKind.Array) return new JSONObject(element[index]);
            if (valid && element.ValueKind == JsonValueKind.Object) return new JSONObject(element.EnumerateObject().ElementAt(index).Value);
            return null;
        }
    }

    public bool HasFields(string[] names)
    {
        JsonElement unused;
        return valid && element.ValueKind == JsonValueKind.Object && names.All(n => element.TryGetProperty(n, out unused));
    }

    public JSONObject GetField(string name)
    {
        JsonElement field;
        if (valid && element.ValueKind == JsonValueKind.Object && element.TryGetProperty(name, out field))
            return new JSONObject(field);
        return null;
    }

    /// <summary>A string's text as written between its quotes (escapes left in), as the library keeps it; null for other kinds.</summary>
    public string str
    {
        get
        {
            if (!valid || element.ValueKind != JsonValueKind.String) return null;
            string raw = element.GetRawText();
            return raw.Substring(1, raw.Length - 2);
        }
    }

    /// <summary>The entry's JSON text.</summary>
    public override string ToString()
    {
        return valid ? element.GetRawText() : "null";
    }
}
