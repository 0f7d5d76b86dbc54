using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Core.Logging;
using Core.Services;
using Polly;
using ModernHttpClient;
using Xamarin.Forms;

namespace Core
{
	public class ApiClient
	{
		string _baseUrl;
		/// <summary>
		/// Passed to Polly as the retry count, so one call can make up to six attempts: the first
		/// plus five retries, waiting 1+2+3+4+5 = 15 seconds in total between them.
		/// </summary>
		public const int retryMax = 5;
		public const int DefaultTimeoutInSeconds = 20;

		public ApiClient(string baseUrl)
		{
			this._baseUrl = baseUrl;
		}

		private string _deviceId = null;
		public string DeviceId { 
			get { 
				// The id is looked up lazily and cached; while the platform service is absent or
				// returns blank, it is asked again on each read.
				if (string.IsNullOrWhiteSpace (_deviceId)) {
					var service = DependencyService.Get<IDeviceId> ();
					if (service != null)
						_deviceId = service.GetUniqueDeviceId ();						
				}
				return _deviceId; 
			}
		}

		/// <summary>
		/// Each request builds a new client, so its headers and timeout never leak between calls.
		/// </summary>
		HttpClient GetClient ()
		{
			var handler = new NativeMessageHandler ();
			var client = new HttpClient (handler);
			client.Timeout = TimeSpan.FromSeconds (DefaultTimeoutInSeconds);
			SetDefaultHeaders (client);
			return client;
		}

		public virtual void SetDefaultHeaders (HttpClient httpClient)
		{
			// Device.OnPlatform picks the value matching the running platform: iOS, Android or
			// Windows Phone, in that order.
			httpClient.DefaultRequestHeaders.Add ("X-APP-PLATFORM", Device.OnPlatform ("ios", "android", "winphone"));
			// The device header is left out, not sent empty, when no id is available.
			if (!string.IsNullOrWhiteSpace (DeviceId))
				httpClient.DefaultRequestHeaders.Add ("X-DEVICE-UUID", DeviceId);			
		}
			
		public virtual void HandleResponse<T>(ApiResponse<T> resp)
		{			
		}			

		async Task<ApiResponse<T>> Invoke<T>(Func<Task<ApiResponse<T>>> func)
		{
			ApiResponse<T> result;

			// When offline the request is never attempted; callers get Success false with
			// NoNetwork true and default Data.
			if (CrossConnectivity.Current.IsConnected) {
				result = await func ();
				// HandleResponse sees every result, online or offline, so a subclass can react in
				// one place to errors or missing network.
				HandleResponse (result);
			}else{
				result = new ApiResponse<T> (){
					Data = default(T), 
					Success = false,
					NoNetwork = true				
				};
				HandleResponse (result);								
			}				
			return result;
		}

		/// <summary>
		/// Always returns false here, so the re-sign-in path after a 401 never repeats a request
		/// unless a subclass overrides this.
		/// </summary>
		protected virtual async Task<bool> RetryLogin ()
		{
			await Task.Yield ();
			return false;
		}

		#region Fetch Images

		/// <summary>
		/// Gets an ImageSource to bind to a View's Image property
		/// </summary>
		/// <returns>ImageSource</returns>
		/// <param name="url">URL.</param>
		/// <param name="p">parameters that will be replaced in the URL, treated as a format string.</param>
		public async Task<ImageSource> GetImageAsync(string url, params object[] p) 
		{    
			ImageSource result = null;

			string fullUrl = $"{this._baseUrl}{string.Format (url, p)}";

			var imageResult = await GetWithRetries (fullUrl);
			if (imageResult.IsSuccessStatusCode) {
				// The cast assumes the handler returns StreamContent; any other HttpContent type
				// would throw here.
				var entity = (StreamContent)imageResult.Content;
				var bytes = await entity.ReadAsByteArrayAsync ();
				// Each call of the factory gets its own stream over the bytes, so the image can be
				// read again.
				result = ImageSource.FromStream (() => new MemoryStream (bytes));
			} else {
				// Any non-success status, including the GatewayTimeout placeholder after exhausted
				// retries, gives a null ImageSource.
				result = null;
			}
						
			return result;
		}

		#endregion fetch images

		#region GET

		/// <summary>
		/// Performs a GET to the specified URL and types it to T
		/// </summary>
		/// <returns>ApiResponse<T></returns>
		/// <param name="url">the URL to hit</param>
		/// <param name="p">parameters (treated as a format string)</param>
		/// <typeparam name="T"></typeparam>
		public virtual async Task<ApiResponse<T>> GetAsync<T> (string url, params object[] p) 
		{
			return await Invoke<T>(async ()=>
			{
               var result = default(T);
				string fullUrl = $"{this._baseUrl}{string.Format (url, p)}";

				var response = await this.GetWithRetries(fullUrl);
				string content = null;
               	ApiException ex = null;
				if (!response.IsSuccessStatusCode) {
					ex = await ApiException.Create(response);

				}else {
					content = await response.Content.ReadAsStringAsync ();
					result = JsonConvert.DeserializeObject<T> (content);	
				}

				return new ApiResponse<T> {
					Success = response.IsSuccessStatusCode,
					Data = result,
					RawResult = content,
					StatusCode = response?.StatusCode ?? HttpStatusCode.BadGateway,
					Exception = ex
				};

			});
		}
		#endregion GET

		#region Post

		/// <summary>
		/// posts the given data to the url
		/// </summary>
		/// <returns>ApiResponse<T></returns>
		/// <param name="url">the URL</param>
		/// <param name="data">will be encoded into the POST body as JSON</param>
		/// <typeparam name="T">the 1st type parameter.</typeparam>
		public virtual async Task<ApiResponse<T>> PostAsync<T>(string url, object data) 
		{
			return await Invoke<T> (async () => {
				string fullUrl = $"{this._baseUrl}{url}";

				StringContent requestContent = new StringContent(JsonConvert.SerializeObject(data));
				requestContent.Headers.ContentType = MediaTypeHeaderValue.Parse("application/json");
				var response = await this.PostWithRetries(fullUrl, requestContent, timeout: DefaultTimeoutInSeconds);

                string content = null;
                var result = default(T);
                ApiException ex = null;
                if (!response.IsSuccessStatusCode) {
                    ex = await ApiException.Create(response);
                }
                else
                {
                    content = await response.Content.ReadAsStringAsync();
                    result = JsonConvert.DeserializeObject<T>(content);
                }

                return new ApiResponse<T>
                {
                    Success = response.IsSuccessStatusCode,
                    Data = result,
                    RawResult = content,
                    StatusCode = response?.StatusCode ?? HttpStatusCode.BadGateway,
                    Exception = ex
                };

			});
		}

		public virtual async Task<ApiResponse<T>> PostFormAsync<T>(string url, IEnumerable<KeyValuePair<string, string>> nameValueCollection, bool isLogin = false) 
		{
			var result = default(T);
			string fullUrl = $"{this._baseUrl}{url}";

			// Built once outside the lambda; PostWithRetries sends a fresh copy of its bytes on every
			// Polly attempt and any repeat after sign-in.
			var content =  new FormUrlEncodedContent(nameValueCollection);				

			return await Invoke<T> (async () => {				
				// isLogin sets SkipAuthFailureRetry, so a rejected sign-in request does not itself
				// start RetryLogin again.
				var response = await this.PostWithRetries(fullUrl, content, retries: retryMax, SkipAuthFailureRetry:isLogin, isRetryAfterLogin:false, timeout:DefaultTimeoutInSeconds);
                ApiException ex = null;
                string body = string.Empty;
                if (!response.IsSuccessStatusCode)
                    ex = await ApiException.Create(response);
                else
                {
                    body = await response.Content.ReadAsStringAsync();
                    result = JsonConvert.DeserializeObject<T>(body);
                }

                // Success is not listed here; the StatusCode setter sets it from the status, as it
                // does for the other methods.
                return new ApiResponse<T>
                {
                    Data = result,
                    RawResult = body,
                    StatusCode = response?.StatusCode ?? HttpStatusCode.BadGateway,
                    Exception = ex

				};

			});
		}		

		/// <summary>
		/// POST an image - json containing image datat will be returned
		/// </summary>
		/// <returns>ApiResponse<T></returns>
		/// <param name="url">the API url to post to, doesn't include host</param>
		/// <param name="data">a stream of byte data to POST</param>
		/// <typeparam name="T">the response</typeparam>
		public async Task<ApiResponse<T>> PostImageAsync<T> (string url, Stream data) 
		{
			return await Invoke<T>(async ()=>
			{
				string fullUrl = $"{this._baseUrl}{url}";

				var form = new MultipartFormDataContent();

				// Rewinds the caller's stream so an image that was already read is sent from its
				// first byte; the stream must support seeking.
				data.Position = 0;
				var content = new StreamContent(data);
				content.Headers.ContentType = MediaTypeHeaderValue.Parse("image/jpeg");

				form.Add(content, "image", "image.jpg");

                // Uploads get 60 seconds per attempt instead of the 20-second default, since image
                // bodies are larger.
                var response = await this.PostWithRetries(fullUrl, form, retries: retryMax, SkipAuthFailureRetry:false, isRetryAfterLogin:false, timeout:60);
                string body = string.Empty;
                ApiException ex = null;
                var result = default(T);
                if (!response.IsSuccessStatusCode)
                    ex = await ApiException.Create(response);
                else
                {
                    body = await response.Content.ReadAsStringAsync();
                    result = JsonConvert.DeserializeObject<T>(body);
                }

                return new ApiResponse<T>
                {
                    Data = result,
                    RawResult = body,
                    StatusCode = response?.StatusCode ?? HttpStatusCode.BadGateway,
                    Exception = ex
                };
			});
			
		}
		#endregion POST

		#region HTTP REQUEST

		#region With Retries

		/// <summary>
		/// uses Polly to wrap an HTTP GET with retries
		/// </summary>
		/// <returns>The with retries.</returns>
		/// <param name="fullUrl">Full URL.</param>
		/// <param name="retries">Retries.</param>
		/// <param name="SkipAuthFailureRetry">this is to avoid a runaway loop on 401, considering the possibility of having a failed login logic that returns a 401. Can't imagine that scenario, but who knows</param>
		public virtual async Task<HttpResponseMessage> GetWithRetries(string fullUrl, int retries = retryMax, bool SkipAuthFailureRetry = false, bool isRetryAfterLogin = false)
		{
			var client = GetClient ();

			Logger.Trace ($"CALLING : {fullUrl}", nameof (GetWithRetries));
			// Starts as GatewayTimeout so that if every attempt throws, the caller still gets a
			// response object with a non-success status instead of null.
			HttpResponseMessage result = new HttpResponseMessage () {
				StatusCode = HttpStatusCode.GatewayTimeout
			};
			try {

				// Only thrown exceptions (timeouts, socket errors) are retried; an HTTP error
				// status such as 500 or 401 comes back as a normal response and is not retried
				// here.
				result = await Polly.
					Policy.Handle<Exception>()
					.WaitAndRetryAsync (retries, retryAttempt => TimeSpan.FromSeconds (retryAttempt)) // linear back-off: 1, 2, 3 etc
					.ExecuteAsync (() => client.GetAsync (fullUrl));				

				// A 401 triggers at most one sign-in and one repeat of the request: the repeat
				// passes isRetryAfterLogin true, so a second 401 is returned as is rather than
				// looping.
				if (result.StatusCode == System.Net.HttpStatusCode.Unauthorized && !isRetryAfterLogin && !SkipAuthFailureRetry) {
					//try to relogin
					var loggedIn = await RetryLogin ();                            
					if (loggedIn) {
						// if relogin succeeds repeat the previous request
						return await GetWithRetries (fullUrl, retries, SkipAuthFailureRetry, isRetryAfterLogin: true);
					}
				}
			} catch (Exception ex) {			
				
			}
			return result;
		}

		/// <summary>
		/// Makes a single attempt without Polly; the retries parameter is only passed on to the
		/// repeat after sign-in.
		/// </summary>
		public async Task<HttpResponseMessage> SimpleGetWithRetries(string fullUrl, int retries = retryMax, bool SkipAuthFailureRetry = false, bool isRetryAfterLogin = false)
		{
			var client = GetClient ();

			Logger.Trace ($"CALLING : {fullUrl}", nameof (SimpleGetWithRetries));
			HttpResponseMessage result = null;
			try {

				result = await client.GetAsync (fullUrl);											
								
			} catch (Exception ex) {			
				Logger.Trace ($"WTF?? {ex.Message}", nameof (SimpleGetWithRetries));
			}
			Logger.Trace ($"DONE : {fullUrl}", nameof (SimpleGetWithRetries));

			if (result != null && result.StatusCode == System.Net.HttpStatusCode.Unauthorized && !isRetryAfterLogin && !SkipAuthFailureRetry) {
				//try to relogin
				var loggedIn = await RetryLogin ();                            
				if (loggedIn) {
					// if relogin succeeds repeat the previous request
					return await SimpleGetWithRetries (fullUrl, retries, SkipAuthFailureRetry, isRetryAfterLogin: true);
				}
			}

			// A thrown exception leaves result null, which becomes ExpectationFailed so callers
			// never receive null.
			if(result == null)
				result = new HttpResponseMessage (HttpStatusCode.ExpectationFailed);
			
			return result;
		}


		public async Task<ApiResponse<T>> SimpleGetAsync<T> (string url, params object[] p) 
		{
			return await Invoke<T>(async ()=>
				{
					try
					{
						var result = default(T);				
						string fullUrl = $"{this._baseUrl}{string.Format (url, p)}";
						var response = await this.SimpleGetWithRetries(fullUrl);

						string content = null;
						ApiException ex = null;
						if (!response.IsSuccessStatusCode) {
							ex = await ApiException.Create(response);

						}else {
							content = await response.Content.ReadAsStringAsync ();
							result = JsonConvert.DeserializeObject<T> (content);	
						}																
				
						return new ApiResponse<T> {
							Success = response.IsSuccessStatusCode,
							Data = result,
							RawResult = content,
							StatusCode = response?.StatusCode ?? HttpStatusCode.BadGateway,
							Exception = ex
						};
					}
					catch (Exception ex)
					{
						Logger.LogException (ex);
						return new ApiResponse<T>()
						{
							Success = false,
							RawResult = ex.Message
						};
					}
				});

		}


		#endregion With Retries


		public async Task<HttpResponseMessage>PostWithRetries(string fullUrl, HttpContent content, int retries = retryMax, bool SkipAuthFailureRetry = false, bool isRetryAfterLogin = false, int timeout = DefaultTimeoutInSeconds)
		{
			var client = GetClient ();
			// Zero or a negative timeout leaves the 20-second default from GetClient in place.
			if (timeout > 0)
				client.Timeout = TimeSpan.FromSeconds (timeout);
			
			// The body is read once; each attempt sends its own copy, as a sent content may be read
			// to its end or disposed.
			var body = await content.ReadAsByteArrayAsync ();
			var result = await Polly.
				Policy.Handle<Exception>()
				.WaitAndRetryAsync(retries, retryAttempt => TimeSpan.FromSeconds(retryAttempt)) // linear back-off: 1, 2, 3 etc
			    .ExecuteAsync(() => {
					var attempt = new ByteArrayContent (body);
					foreach (var header in content.Headers)
						attempt.Headers.TryAddWithoutValidation (header.Key, header.Value);
					return client.PostAsync(fullUrl, attempt);
				});

			// The repeat after sign-in passes the same HttpContent again, whose bytes are buffered
			// by the read above.
			if (result.StatusCode == System.Net.HttpStatusCode.Unauthorized && !isRetryAfterLogin && !SkipAuthFailureRetry) {
				//try to relogin
				var loggedIn = await RetryLogin ();
				if (loggedIn) {
					// if relogin succeeds repeat the previous request
					return await PostWithRetries (fullUrl, content, retries, SkipAuthFailureRetry, isRetryAfterLogin: true, timeout: timeout);
				}
			}
			return result;
		}			
		#endregion HTTP REQUEST
	}
}
