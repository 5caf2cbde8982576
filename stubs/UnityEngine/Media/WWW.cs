// Stand-in for the engine's WWW: an http(s) address is fetched with a real GET; the request is done
// when the answer is in (text is its body; error is null on a 2xx answer, the status otherwise).
// Any other address answers an error.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task request;

        public WWW(string url)
        {
            this.url = url;
            if (url.StartsWith("http://") || url.StartsWith("https://"))
                request = Get(url);
            else
                error = "Cannot connect to destination host (" + url + ")";
        }

        async Task Get(string address)
        {
            try
            {
                using (HttpResponseMessage answer = await client.GetAsync(address))
                {
                    text = await answer.Content.ReadAsStringAsync();
                    if (!answer.IsSuccessStatusCode) error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public string url { get; }
        public string error { get; private set; }
        public string text { get; private set; } = "";

        public override bool keepWaiting { get { return request != null && !request.IsCompleted; } }
    }
}
