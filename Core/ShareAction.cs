using System.Collections.Generic;

namespace Core
{
	/// <summary>
	/// Shared data throughout social sites
	/// </summary>
	public class ShareItem
	{
		/// <summary>
		/// Initializes a new instance of the ShareItem class.
		/// </summary>
		public ShareItem()
		{
		}

		/// <summary>
		/// Gets or sets the message.
		/// </summary>
		/// <value>The message.</value>
		public string Message { get; set; }
		/// <summary>
		/// Gets or sets the caption.
		/// </summary>
		/// <value>The caption.</value>
		public string Caption { get; set; }
		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name { get; set; }
		/// <summary>
		/// Gets or sets the url.
		/// </summary>
		/// <value>The url.</value>
		public string Url { get; set; }
		/// <summary>
		/// Gets or sets the image URL.
		/// </summary>
		/// <value>The image URL.</value>
		public string ImageUrl { get; set; }
	}

	/// <summary>
	/// Returned after a share action, which contains the output status and success/cancel flags
	/// </summary>
	public class ShareResult
	{
		/// <summary>
		/// Initializes a new instance of the ShareResult class.
		/// </summary>
		public ShareResult()
		{
			// Results starts empty rather than null, but the public setter can still replace it
			// with null.
			Results = new Dictionary<string, string>();
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="Core.ShareResult"/> is success.
		/// </summary>
		/// <value><c>true</c> if success; otherwise, <c>false</c>.</value>
		public bool Success { get; set; }
		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="Core.ShareResult"/> is canceled.
		/// </summary>
		/// <value><c>true</c> if canceled; otherwise, <c>false</c>.</value>
		public bool Canceled { get; set; }
		/// <summary>
		/// Gets or sets the error description.
		/// </summary>
		/// <value>The error description.</value>
		public string ErrorDescription { get; set; }
		/// <summary>
		/// Gets or sets the results.
		/// </summary>
		/// <value>The results.</value>
		public Dictionary<string, string> Results { get; set; }

		/// <summary>
		/// To string for debugging, not really invoked but will in a debugger for what we return
		/// </summary>
		/// <returns>The string.</returns>
		public override string ToString()
		{
			// Dictionary does not override ToString, so Results prints as its type name rather
			// than its entries. Success and Canceled are separate flags printed as stored.
			return string.Format("[ShareResult: Success={0}, Canceled={1}, ErrorDescription={2}, Results={3}]", Success, Canceled, ErrorDescription, Results);
		}
	}
}
