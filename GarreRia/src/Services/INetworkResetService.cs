/*
 * Network contract. It holds the main, sport, sport-history and customer-service URLs and builds a
 * URL for a method object. It runs requests that return raw strings or deserialized T, some
 * overloads taking a cancellation token. It also serializes JSON, reports errors by ErrorEnum and
 * pings URLs.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using GarreRia.Methods;

namespace GarreRia.Services
{
	public interface INetworkResetService
	{
		string MainUrl { get; set; }
		string SportUrl { get; set; }
		string SportHistoryUrl { get; set; }
		string CustomerServiceUrl { get; set; }

		void InitHttpClient();
		string GetUrl(NetMethodBase method);

		Task<string> Execute(NetMethodBase method);
		Task<string> ExecuteMain(NetMethodBase method);
		Task<string> Execute(NetMethodBase method, CancellationToken cancellationToken);

		/// <summary>
		/// The generic overloads return a result typed by the method's type parameter instead of a
		/// raw string.
		/// </summary>
		Task<T> ExecuteMain<T>(NetMethodBase<T> method);
		Task<T> Execute<T>(NetMethodBase<T> method);
		Task<T> Execute<T>(NetMethodBase<T> method, CancellationToken cancellationToken);
		T ExecuteDeserializeObject<T>(string result);
		string ExecuteSerializeObject<T>(T result);

		void OnErrorMessage(ErrorEnum error, string message);
        Task <string> GetResultsWithUrl (string url);

        /// <summary>
        /// The ping result is delivered through the callback as a flag and a string.
        /// </summary>
        void PingUrl(string strUrl, Action<bool, string> callback);
	}
}
