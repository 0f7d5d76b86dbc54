/*
 * Reply shape for monitoring alerts. Its GetMonitoringAlertResult property holds a
 * GetMonitoringAlertsResult, which adds no fields.
 */
namespace TrackerMobile
{
	public class GetMonitoringAlertResponse
	{
		public GetMonitoringAlertResponse()
		{
		}
		public GetMonitoringAlertsResult GetMonitoringAlertResult {get; set;}
	}


	public class GetMonitoringAlertsResult : BaseResult
	{
		public GetMonitoringAlertsResult()
		{
		}


	}
}
