/*
 * Wraps the outcome of an HTTP call: setting StatusCode recomputes Success from the shared
 * SuccessfulStatusCodes list, and the generic subclass adds typed Data.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Linq.Expressions;

namespace Core
{
	public class ApiResponse
	{
		public static List<HttpStatusCode> SuccessfulStatusCodes = new List<HttpStatusCode> {

			HttpStatusCode.Accepted,
			HttpStatusCode.Continue,
			HttpStatusCode.NoContent,
			HttpStatusCode.OK


			};

		public  ApiResponse()
		{
			// Success stays true until StatusCode is assigned, so a response with no status set
			// reads as successful.
			Success = true;
		}


		public bool Success { get; set; }
		public bool NoNetwork{ get; set; }

		private HttpStatusCode statusCode;
		public HttpStatusCode StatusCode {
			get { return statusCode; }
			set { 
				statusCode = value;
				// Example: Created (201) is not in the list, so Success becomes false.
				this.Success = SuccessfulStatusCodes.Contains(statusCode);
			}
		}

		public static bool isSuccessful(HttpStatusCode statusCode) {
			return SuccessfulStatusCodes.Contains(statusCode);

		}



		public  string RawResult { get; set; }

		public ApiException Exception { get; set; }
	}

	public class ApiResponse<T>  : ApiResponse
	{
		public ApiResponse()
		{
		}

		public T Data { get; set; }
	}
}
