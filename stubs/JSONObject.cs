// Stand-in for the JSONObject plug-in: the members the scripts call, parsing handed on to the LitJson package.
using System.Collections.Generic;
using LitJson;

public class JSONObject
{
    readonly JsonData data;
    /// <summary>The elements of an array, or the values of an object, in order.</summary>
    public List<JSONObject> list = new List<JSONObject>();

    public JSONObject(string json) : this(JsonMapper.ToObject(json)) { }

    JSONObject(JsonData data)
    {
        this.data = data;
        if (data != null && (data.IsArray || data.IsObject))
            for (int i = 0; i < data.Count; i++) list.Add(new JSONObject(data[i]));
    }

    public bool HasField(string name) { return data != null && data.IsObject && ((System.Collections.IDictionary)data).Contains(name); }

    public JSONObject GetField(string name) { return HasField(name) ? new JSONObject(data[name]) : null; }

    /// <summary>The value as JSON text: a string comes back in quotes.</summary>
    public override string ToString() { return data == null ? "null" : data.ToJson(); }
}
