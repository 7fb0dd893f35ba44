// Stand-in for the Unity engine's web request (UnityEngine.WWW, WWWForm). A real HTTP POST of the
// form, finished before the constructor returns so that game time stays the same on every run. The
// setting STUB_WEB_HOST (environment, host:port) sends every request to http://that host with the
// same path, so that no request leaves this machine.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    /// <summary>A yield instruction: the coroutine resumes once the answer is in.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public bool isDone { get; private set; }
        public string error { get; private set; }
        public string text { get; private set; }

        public WWW(string url, WWWForm form)
        {
            text = "";
            isDone = true;
            if (NetworkReachability.NotReachable == Application.internetReachability)
            {
                error = "Cannot resolve destination host";
                return;
            }
            string host = Environment.GetEnvironmentVariable("STUB_WEB_HOST");
            if (!string.IsNullOrEmpty(host))
            {
                url = "http://" + host + new Uri(url).PathAndQuery;
            }
            try
            {
                using (HttpResponseMessage answer = client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result)
                {
                    text = answer.Content.ReadAsStringAsync().Result;
                    error = answer.IsSuccessStatusCode ? null : ((int)answer.StatusCode + " " + answer.ReasonPhrase);
                }
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }
    }
}
