// Stand-in for PlayFab.Json (the SDK's bundled SimpleJson and its JsonWrapper), handed on to
// Newtonsoft.Json.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PlayFab.Json
{
    public class JsonObject : Dictionary<string, object>
    {
        public override string ToString() { return PlayFabSimpleJson.SerializeObject(this); }
    }

    public static class PlayFabSimpleJson
    {
        public static string SerializeObject(object json) { return JsonConvert.SerializeObject(json); }

        /// <summary>
        /// Untyped objects come back as Newtonsoft JObject, not SimpleJson's JsonObject.
        /// </summary>
        public static T DeserializeObject<T>(string json) { return JsonConvert.DeserializeObject<T>(json); }
    }

    public static class JsonWrapper
    {
        public static T DeserializeObject<T>(string json) { return PlayFabSimpleJson.DeserializeObject<T>(json); }
    }
}
