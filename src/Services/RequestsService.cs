/*
 * Every public method funnels into SendAsync, which builds one request, attaches the bearer token
 * read from Settings at that moment, serializes any body with Json.NET and deserializes the answer
 * into the requested type. A single HttpClient is shared by all calls.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using drarolix.Helpers;
using Newtonsoft.Json;

namespace drarolix.Services
{
    /// <summary>
    /// Sends JSON over HTTP and reads the JSON answer; the session token, when there is one, goes
    /// along as a bearer token.
    /// </summary>
    public class RequestsService : IRequestsService
    {
        private static readonly HttpClient Client = new HttpClient();

        public Task<TResult> GetAsync<TResult>(string uri) => SendAsync<TResult>(HttpMethod.Get, uri, null);

        /// <summary>
        /// Sends a TResult and expects the same type back.
        /// </summary>
        public Task<TResult> PostAsync<TResult>(string uri, TResult data) => SendAsync<TResult>(HttpMethod.Post, uri, data);

        public Task<TResult> PostAsync<TRequest, TResult>(string uri, TRequest data) => SendAsync<TResult>(HttpMethod.Post, uri, data);

        public Task<TResult> PutAsync<TResult>(string uri, TResult data) => SendAsync<TResult>(HttpMethod.Put, uri, data);

        public Task<TResult> PutAsync<TRequest, TResult>(string uri, TRequest data) => SendAsync<TResult>(HttpMethod.Put, uri, data);

        private static async Task<TResult> SendAsync<TResult>(HttpMethod method, string uri, object data)
        {
            using (var request = new HttpRequestMessage(method, uri))
            {
                if (!string.IsNullOrEmpty(Settings.ApiAuthToken))
                    request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", Settings.ApiAuthToken);
                // Null data, as from GetAsync, sends no body; otherwise the object's runtime type
                // is serialized, so fields of derived request types are included.
                if (data != null)
                    request.Content = new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json");
                using (var response = await Client.SendAsync(request))
                {
                    // A non-success status throws HttpRequestException here, before the body is
                    // read, so callers never get a deserialized error body.
                    response.EnsureSuccessStatusCode();
                    // An empty body deserializes to null for reference types.
                    return JsonConvert.DeserializeObject<TResult>(await response.Content.ReadAsStringAsync());
                }
            }
        }
    }
}
