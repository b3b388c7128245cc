// Stand-in for the asset-store "JSONObject" parser: the members the scripts use (list, this[key],
// str, n), with the parsing handed on to Newtonsoft.Json.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class JSONObject
{
    readonly JToken token;
    // The elements of an array, or the values of an object.
    public List<JSONObject> list = new List<JSONObject>();
    // The value of a string; null for any other kind.
    public string str;
    // The value of a number; 0 for any other kind.
    public float n;

    public JSONObject(string json)
        : this(JToken.ReadFrom(new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })) { }

    JSONObject(JToken t)
    {
        token = t;
        if (t is JArray || t is JObject)
            foreach (JToken v in t is JObject o ? o.PropertyValues() : t.Children()) list.Add(new JSONObject(v));
        else if (t.Type == JTokenType.String) str = (string)t;
        else if (t.Type == JTokenType.Integer || t.Type == JTokenType.Float) n = (float)t;
    }

    public JSONObject this[string key] => token is JObject o && o.TryGetValue(key, out JToken v) ? new JSONObject(v) : null;
}
