// Stand-in for the JSONObject asset's parser, as the metrics code reads an answer with it:
// str is the text of a JSON string. The parsing is handed on to Newtonsoft.Json.
using Newtonsoft.Json.Linq;

public class JSONObject
{
    public string str;

    public JSONObject(string json)
    {
        JToken token = JToken.Parse(json);
        if (token.Type == JTokenType.String)
            str = (string)token;
    }
}
