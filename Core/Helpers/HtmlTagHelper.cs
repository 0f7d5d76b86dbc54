using Xamarin.Forms;
using Core.Services;

namespace Core.Helpers
{
	/// <summary>
	/// Html Tag Helpers: Extension functions that allows tag manipulation of Strings
	/// Special characters are decoded through the IHttpService implementation, registered
	/// with the DependencyService by each platform.
	/// </summary>
	public static class HtmlTagHelper
	{
		private static IHttpService httpService;
		public static IHttpService HttpService
		{
			get
			{
				// The service is cached only once it resolves. While it is null, every access asks
				// DependencyService again.
				return httpService ?? (httpService = DependencyService.Get<IHttpService>());
			}
		}

		/// <summary>
		/// Stripts the tags from an HTML source
		/// </summary>
		/// <returns>The tags.</returns>
		/// <param name="source">Source.</param>
		public static string StripTags(string source)
		{
			// Null, empty or whitespace-only input is returned as is, without decoding.
			if (string.IsNullOrWhiteSpace(source)) return source;

			// Stripping can only shorten the text, so the source length is always enough for the
			// buffer.
			char[] array = new char[source.Length];
			int arrayIndex = 0;
			bool inside = false;

			for (int i = 0; i < source.Length; i++)
			{
				char let = source[i];
				// Everything from '<' through the next '>' is dropped, with no notion of quotes or
				// nesting. A stray '>' is dropped too: "a<b>c" gives "ac", and "1 > 0" gives "1
				// 0".
				if (let == '<')
				{
					inside = true;
					continue;
				}
				if (let == '>')
				{
					inside = false;
					continue;
				}

				if (!inside)
				{
					array[arrayIndex] = let;
					arrayIndex++;
				}
			}

			// Decoding runs after stripping, so an encoded "&lt;b&gt;" comes out as a literal
			// "<b>" and is kept.
			string res = new string(array, 0, arrayIndex);

			//If the HttpService is loaded, convert special characters based on the platforms library
			//This allows characters like &amp; &#43; &#54; to become -> '&', '+', '6'
			if (HttpService != null)
				res = HttpService.HtmlDecode(res);

			return res;

		}


	}
}
