// Stand-in for the Unity engine: WWW, a real HTTP request. The simulated clock runs far faster than
// the network, so asking isDone waits (up to a real timeout) for the answer: to the game a request
// takes no time, and the game's own time-outs keep their meaning.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable, IWaiting
    {
        static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<string> m_Task;
        string m_Error;

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            m_Task = Request(url, form);
        }

        async Task<string> Request(string url, WWWForm form)
        {
            try
            {
                HttpResponseMessage res = form == null
                    ? await s_Client.GetAsync(url).ConfigureAwait(false)
                    : await s_Client.PostAsync(url, new FormUrlEncodedContent(form.m_Fields)).ConfigureAwait(false);
                string text = await res.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!res.IsSuccessStatusCode) m_Error = (int)res.StatusCode + " " + res.ReasonPhrase;
                return text;
            }
            catch (Exception e)
            {
                m_Error = e.Message;
                return "";
            }
        }

        public bool isDone { get { m_Task.Wait(TimeSpan.FromSeconds(10)); return m_Task.IsCompleted; } }
        public string error { get { return isDone ? m_Error : null; } }
        public string text { get { return isDone ? m_Task.Result : ""; } }
        bool IWaiting.KeepWaiting { get { return !isDone; } }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }

        public void Dispose() { }
    }

    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, int i) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, i.ToString())); }
    }
}
