/*
 * Turns an HTTP response into an exception that keeps its status code, its reason phrase as the
 * message, and its raw body, which GetContentAs can later read from JSON into any type.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Core
{
	/// <summary>
	/// A refused call: the status code and the body the server sent with it.
	/// </summary>
	public class ApiException : Exception
	{
		public ApiException(HttpStatusCode statusCode, string message, string content) : base(message)
		{
			StatusCode = statusCode;
			Content = content;
		}

		public HttpStatusCode StatusCode { get; private set; }

		public string Content { get; private set; }

		public static async Task<ApiException> Create(HttpResponseMessage response)
		{
			// A response with no content leaves Content null.
			var content = response.Content != null ? await response.Content.ReadAsStringAsync() : null;
			return new ApiException(response.StatusCode, response.ReasonPhrase, content);
		}

		public T GetContentAs<T>()
		{
			return JsonConvert.DeserializeObject<T>(Content);
		}
	}
}
