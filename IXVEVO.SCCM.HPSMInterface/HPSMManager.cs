using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace IXVEVO.SCCM.HPSMInterface
{
    /// <summary>
    /// Talks to the server over HTTP; the session lives in the cookies that the manager holds.
    /// </summary>
    public class HPSMManager
    {
        private static readonly HPSMManager instance = new HPSMManager();

        private HttpClient client;
        private string url;

        public static HPSMManager Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Points the manager at the server. The session already held there is kept, so a second
        /// Run in the same console finds it valid; another server starts with no session.
        /// </summary>
        public void Initialize(string url)
        {
            if (this.client == null || this.url != url)
            {
                this.url = url;
                this.client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
            }
        }

        public Task<bool> isAuthenticated(string url)
        {
            return this.SendAsync(url, "session", null);
        }

        public Task<bool> Login(string url, string user, string password)
        {
            var form = new Dictionary<string, string> { { "user", user }, { "password", password } };
            return this.SendAsync(url, "login", new FormUrlEncodedContent(form));
        }

        /// <summary>
        /// True when the server accepts the request. A server that does not answer, or an address
        /// that is not one, gives false. Callers block on the task, so no await returns to their
        /// thread.
        /// </summary>
        private async Task<bool> SendAsync(string url, string path, HttpContent content)
        {
            try
            {
                var request = new HttpRequestMessage(content == null ? HttpMethod.Get : HttpMethod.Post, new Uri(url.TrimEnd('/') + "/" + path))
                {
                    Content = content
                };
                using (HttpResponseMessage response = await this.client.SendAsync(request).ConfigureAwait(false))
                {
                    return response.IsSuccessStatusCode;
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException
                                      || e is UriFormatException || e is ArgumentException
                                      || e is InvalidOperationException)
            {
                return false;
            }
        }
    }
}
