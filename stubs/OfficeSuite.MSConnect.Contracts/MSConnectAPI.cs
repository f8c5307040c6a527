// Stand-in for the maker's sign-in service client (a sign-in service is not rebuilt): it asks the
// API URL it was given for the account's exchange code, so the signed-in path can run against a
// local server.
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace OfficeSuite.MSConnect.Contracts
{
    public class MSConnectAPI
    {
        private readonly string appId;
        private readonly string apiUrl;
        private readonly string language;
        private readonly string version;

        public MSConnectAPI(string appId, string apiKey, string apiUrl, string language, string version)
        {
            this.appId = appId;
            this.apiUrl = apiUrl;
            this.language = language;
            this.version = version;
        }

        /// <summary>
        /// Posts the account and the client app to {apiUrl}/exchange-code with the user's token; the
        /// response's text is the exchange code.
        /// </summary>
        public async Task<string> GetExchangeCode(string accountId, string token, string clientAppId, CancellationToken cancellationToken)
        {
            using (var httpClient = new HttpClient())
            using (var request = new HttpRequestMessage(HttpMethod.Post, apiUrl.TrimEnd('/') + "/exchange-code"))
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
                request.Content = new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    { "accountId", accountId },
                    { "clientAppId", clientAppId },
                    { "appId", appId },
                    { "lang", language },
                    { "version", version },
                });
                var response = await httpClient.SendAsync(request, cancellationToken);
                response.EnsureSuccessStatusCode();
                return (await response.Content.ReadAsStringAsync()).Trim();
            }
        }
    }
}
