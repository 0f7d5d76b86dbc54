/*
 * Reply shapes for app-code validation: the response holds a result, and that result's settings
 * hold three plain string fields.
 */
namespace TrackerMobile
{
	public class BaseResult
	{
		public BaseResult ()
		{
		}
	}

	public class ValidateAppCodeResponse
	{
		public ValidateAppCodeResponse()
		{
		}
		/// <summary>
		/// This stays null unless the reply sets it, so check it before reading AppSettings.
		/// </summary>
		public ValidateAppCodeResult ValidateAppCodeResult { get; set;}
	}

	public class ValidateAppCodeResult: BaseResult
	{
		public ValidateAppCodeResult()
		{
		}
		public TrackerAppSettings AppSettings { get; set;}
	}

	public class TrackerAppSettings
	{
		public TrackerAppSettings()
		{
		}
		public string AppIcon { get; set;}
		public string ClientLogo { get; set;}
		public string ClientURL { get; set;}
	}
}
