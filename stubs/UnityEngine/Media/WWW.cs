// Stand-in for UnityEngine.WWW: there is no network here, so every request is done at once and
// answers with an error.
namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        public WWW(string url)
        {
            this.url = url;
            error = "Cannot connect to destination host: no network in this build (" + url + ")";
        }

        public string url { get; }
        public string error { get; }
        public string text { get { return ""; } }

        public override bool keepWaiting { get { return false; } }
    }
}
