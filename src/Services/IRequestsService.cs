/*
 * Contract for asynchronous calls addressed by a uri string that return TResult. The one-type
 * overloads send and receive TResult, while the two-type overloads send a TRequest.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace drarolix.Services
{
    public interface IRequestsService
    {
        Task<TResult> GetAsync<TResult>(string uri);

        Task<TResult> PostAsync<TResult>(string uri, TResult data);

        Task<TResult> PostAsync<TRequest, TResult>(string uri, TRequest data);

        Task<TResult> PutAsync<TResult>(string uri, TResult data);

        Task<TResult> PutAsync<TRequest, TResult>(string uri, TRequest data);
    }
}
