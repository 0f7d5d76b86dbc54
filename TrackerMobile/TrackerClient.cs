/*
 * Wraps the shared API client for the mobile app. Each endpoint method builds a relative URL or a
 * form body and calls GetAsync or PostFormAsync. This class overrides those calls to run the base
 * request and, on failure, show a toast on the main thread and mark the response BadRequest.
 * Outgoing headers carry a channel value and, for an authenticated identity, a bearer token.
 * RetryLogin posts the stored credentials again and writes the result into the identity context,
 * which SetDefaultHeaders reads.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Net.Http;
using Core;
using Core.Models;

namespace TrackerMobile
{
	public class TrackerClient : ApiClient
	{
		/// <summary>
		/// Sent as the resultType query value on the overall, attendance, personDetails and report
		/// requests.
		/// </summary>
		private const int RESULT_TYPE = 1;
		
		public TrackerClient () : base(Config.Instance.BaseUrl) {}

		public override void SetDefaultHeaders (HttpClient httpClient)
		{
			httpClient.DefaultRequestHeaders.Add("X-CHANNEL", "user");
			var access_token = IdentityContext.Current.GetToken();
			// The Authorization header is added only for an authenticated identity; otherwise only
			// the channel header is set here before the base call.
			if (IdentityContext.Current != null && IdentityContext.Current.IsAuthenticated)
			{
				httpClient.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", access_token);
			}
			// Runs after the two headers above are in place.
			base.SetDefaultHeaders(httpClient);
		}

		public async Task<ApiResponse<AuthModel>> Login(string username, string password)
		{
			var formData = new List<KeyValuePair<string, string>>();
			formData.Add(new KeyValuePair<string, string>("grant_type", "password"));
			formData.Add(new KeyValuePair<string, string>("username", username));
			formData.Add(new KeyValuePair<string, string>("password", password));

			// Posts an OAuth-style password grant as a form body.
			var result = await PostFormAsync<AuthModel>("/auth/token", formData, false);

			// A null response is replaced by a failed BadRequest response with a localized
			// message, so callers such as RetryLogin can read Success and Data directly.
			return result ?? new ApiResponse<AuthModel>
			{ 
				StatusCode = System.Net.HttpStatusCode.BadRequest, 
				Success = false, 
				Exception = new ApiException(System.Net.HttpStatusCode.BadRequest, Translate.GetString("badRequest"), null)
			};
		}

		public async Task<ApiResponse<List<PersonName>>> GetUserNames ()
		{
			var url = "/api/searchuser/getusernames";
			return await GetAsync<List<PersonName>> (url);
		}

		public async Task<ApiResponse<List<Person>>> GetPersonData(int year, int month)
		{
			// Month and year go in unpadded, so month 3 is sent as month=3.
			var url = string.Format("/api/overall/?year={0}&month={1}&method={2}&resultType={3}&evaluateHoursForToday=false", year, month, Config.Instance.ViewMethod, RESULT_TYPE);
			return await GetAsync<List<Person>>(url);
		}

		public async Task<ApiResponse<List<PersonAttendance>>> GetAttendanceData(int year, int month, int day)
		{
			var url = string.Format("/api/attendance/?year={0}&month={1}&day={2}&method={3}&resultType={4}", year, month, day, Config.Instance.ViewMethod, RESULT_TYPE);
			return await GetAsync<List<PersonAttendance>>(url);
		}

		public async Task<ApiResponse<List<Pass>>> GetAssignedPassesData (int year, int month)
		{
			// The date is built without zero padding: month 3 gives "-3" after the year.
			var url = string.Format ("/api/pass/assignedPasses?date={0}-{1}", year, month);
			return await GetAsync<List<Pass>>(url);
		}

		public async Task<ApiResponse<List<TempPass>>> GetTempPassesData (int year, int month, int day, int userId)
		{
			// The date is year-month-day without padding, followed by the user id.
			var url = string.Format ("/api/pass/temppass?date={0}-{1}-{2}&userId={3}", year, month, day, userId);
			return await GetAsync<List<TempPass>>(url);
		}

		public async Task<ApiResponse<List<PersonWithPass>>> GetPersonsWithPassData ()
		{
			var url = "/api/setup/allusers";
			return await GetAsync<List<PersonWithPass>>(url);
		}

		public async Task<ApiResponse<bool>> SetPass (string date, string userId, int passId=-1)
		{
			var formData = new List<KeyValuePair<string, string>>();
			formData.Add(new KeyValuePair<string, string>("date", date));
			// The user id goes out as realObjectId and the pass id as passObjectId.
			formData.Add(new KeyValuePair<string, string>("realObjectId", userId));
			// If the caller gives no pass id, the default -1 is sent as the text "-1".
			formData.Add(new KeyValuePair<string, string>("passObjectId", passId.ToString()));
			
			return await PostFormAsync<bool>("/api/pass/save", formData, false);
		}

		public async Task<ApiResponse<PersonDetails>> GetPersonDetails(int year, int month, int day, int personId)
		{
			var url = string.Format ("/api/personDetails/?year={0}&month={1}&day={2}&personId={3}&method={4}&resultType={5}", year, month, day, personId, Config.Instance.ViewMethod, RESULT_TYPE);
			return await GetAsync<PersonDetails>(url);
		}

		public async Task<ApiResponse<List<PersonLocation>>> GetPersonLocation(int userId)
		{
			var url = string.Format("/api/searchuser/?userId={0}", userId);
			return await GetAsync<List<PersonLocation>>(url);
		}

		public async Task<ApiResponse<List<PersonLocation>>> GetPersonsInLocation (int locationId)
		{
			var url = string.Format ("/api/location/?locationId={0}", locationId);
			return await GetAsync<List<PersonLocation>>(url);
		}

		public async Task<ApiResponse<List<PersonLocation>>> GetSummaryReport(DateTime dateStart, DateTime dateEnd)
		{
			var url = string.Format("/api/report/?dateStart={0}&dateEnd={1}&method={2}&resultType={3}", GetEncodedDate(dateStart), GetEncodedDate(dateEnd), Config.Instance.ViewMethod, RESULT_TYPE);
			return await GetAsync<List<PersonLocation>>(url);
		}

		private static string GetEncodedDate(DateTime date)
		{
			// Joins month, day and year with "+", e.g. the 5th of month 3 gives "3+5+" and then
			// the year. In a form-encoded query, "+" is read as a space.
			return date.Month + "+" + date.Day + "+" + date.Year;
		}

		public override async Task<ApiResponse<T>> GetAsync<T>(string url, params object[] p)
		{
			// Pre-set to OK so the catch block below always has an object to mark as failed, even
			// when the base call throws before assigning.
			ApiResponse<T> result = new ApiResponse<T>()
			{
				StatusCode = System.Net.HttpStatusCode.OK
			};
			
			try
			{
				result = await base.GetAsync<T>(url, p);
				// NoNetwork is checked first, so an offline failure shows the network message
				// rather than the generic bad-request one.
				if (result.NoNetwork) {
					// The toast is marshalled to the main thread because this code may resume on a
					// background thread after the await.
					Xamarin.Forms.Device.BeginInvokeOnMainThread(() => 
					{
						Acr.UserDialogs.UserDialogs.Instance.Toast(Translate.GetString("networkProblem"));
					});
					result.Success = false;
					result.StatusCode = System.Net.HttpStatusCode.BadRequest;
				}
				else if (!result.Success) {
					// Any other unsuccessful response gets the generic message. Its status is
					// overwritten, so a 404 from the server reaches callers as 400.
					Xamarin.Forms.Device.BeginInvokeOnMainThread(() => 
					{
						Acr.UserDialogs.UserDialogs.Instance.Toast(Translate.GetString("badRequest"));
					});
					result.Success = false;
					result.StatusCode = System.Net.HttpStatusCode.BadRequest;
				}
			}
			catch (Exception)
			{
				// Any exception from the base call is reported as a network problem. Only
				// StatusCode is changed here; Success is not set on this path.
				Xamarin.Forms.Device.BeginInvokeOnMainThread(() => 
				{
					Acr.UserDialogs.UserDialogs.Instance.Toast(Translate.GetString("networkProblem"));
				});
				result.StatusCode = System.Net.HttpStatusCode.BadRequest;
			}
			return result;
		}

		/// <summary>
		/// Same failure handling as GetAsync, applied to object posts.
		/// </summary>
		public override async Task<ApiResponse<T>> PostAsync<T>(string url, object data)
		{
			ApiResponse<T> result = new ApiResponse<T>()
			{
				StatusCode = System.Net.HttpStatusCode.OK
			};
			
			try
			{
				result = await base.PostAsync<T>(url, data);
				if (result.NoNetwork) {
					Xamarin.Forms.Device.BeginInvokeOnMainThread(() => 
					{
						Acr.UserDialogs.UserDialogs.Instance.Toast(Translate.GetString("networkProblem"));
					});
					result.Success = false;
					result.StatusCode = System.Net.HttpStatusCode.BadRequest;
				}
				else if (!result.Success) {
					Xamarin.Forms.Device.BeginInvokeOnMainThread(() => 
					{
						Acr.UserDialogs.UserDialogs.Instance.Toast(Translate.GetString("badRequest"));
					});
					result.Success = false;
					result.StatusCode = System.Net.HttpStatusCode.BadRequest;
				}
			}
			catch (Exception)
			{
				Xamarin.Forms.Device.BeginInvokeOnMainThread(() => 
				{
					Acr.UserDialogs.UserDialogs.Instance.Toast(Translate.GetString("networkProblem"));
				});
				result.StatusCode = System.Net.HttpStatusCode.BadRequest;
			}
			return result;
		}

		/// <summary>
		/// Same failure handling as GetAsync, applied to form posts; isLogin is passed through
		/// unchanged to the base call.
		/// </summary>
		public override async Task<ApiResponse<T>> PostFormAsync<T>(string url, IEnumerable<KeyValuePair<string, string>> nameValueCollection, bool isLogin = false)
		{
			ApiResponse<T> result = new ApiResponse<T>()
			{
				StatusCode = System.Net.HttpStatusCode.OK
			};
			
			try
			{
				result = await base.PostFormAsync<T>(url, nameValueCollection, isLogin);
				if (result.NoNetwork) {
					Xamarin.Forms.Device.BeginInvokeOnMainThread(() => 
					{
						Acr.UserDialogs.UserDialogs.Instance.Toast(Translate.GetString("networkProblem"));
					});
					result.Success = false;
					result.StatusCode = System.Net.HttpStatusCode.BadRequest;
				}
				else if (!result.Success) {
					Xamarin.Forms.Device.BeginInvokeOnMainThread(() => 
					{
						Acr.UserDialogs.UserDialogs.Instance.Toast(Translate.GetString("badRequest"));
					});
					result.Success = false;
					result.StatusCode = System.Net.HttpStatusCode.BadRequest;
				}
			}
			catch (Exception)
			{
				Xamarin.Forms.Device.BeginInvokeOnMainThread(() => 
				{
					Acr.UserDialogs.UserDialogs.Instance.Toast(Translate.GetString("networkProblem"));
				});
				result.StatusCode = System.Net.HttpStatusCode.BadRequest;
			}
			return result;
		}

		public async override Task<HttpResponseMessage> GetWithRetries(string fullUrl, int retries = retryMax, bool skipAuthFailureRetry = false, bool isRetryAfterLogin = false)
		{
			// If the base call throws, this locally created message is returned with its status
			// changed to BadRequest.
			HttpResponseMessage result = new HttpResponseMessage()
			{
				StatusCode = System.Net.HttpStatusCode.OK
			};
			
			try
			{
				// All retry arguments are passed through unchanged; only exceptions are handled in
				// this override.
				result = await base.GetWithRetries(fullUrl, retries, skipAuthFailureRetry, isRetryAfterLogin);
			}
			catch (Exception)
			{
				Xamarin.Forms.Device.BeginInvokeOnMainThread(() => 
				{
					Acr.UserDialogs.UserDialogs.Instance.Toast(Translate.GetString("networkProblem"));
				});
				result.StatusCode = System.Net.HttpStatusCode.BadRequest;
			}
			
			return result;
		}

		/// <summary>
		/// Returns false without any request when no identity is stored on the app instance.
		/// </summary>
		protected override async Task<bool> RetryLogin()
		{
			if (App.Instance.Identity != null)
			{
				var response = await Login(App.Instance.Identity.UserName, App.Instance.Identity.Password);
				// The identity context is replaced with the returned data before Success is
				// reported, whether or not the login succeeded.
				IdentityContext.Set(response.Data);
				return response.Success;
			}
			else
				return false;
		}
	}
}
