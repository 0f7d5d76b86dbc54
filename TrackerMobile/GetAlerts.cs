namespace TrackerMobile
{
	public class GetAlertsResponse
	{
		public GetAlertsResponse()
		{
		}
		public GetAlertsResult GetAlertsResult {get; set;}
	}

	/// <summary>
	/// NewAlertCount is a public field, not a property.
	/// </summary>
	public class GetAlertsResult : BaseResult
	{
		/// <summary>
		/// The new alert count.
		/// </summary>
		public long NewAlertCount;

		public GetAlertsResult()
		{
		}

	}
}
