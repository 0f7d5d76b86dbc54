/*
 * Response wrappers for the ST and ID dashboard results. The ID result sits under a property named
 * GetDashboardResult.
 */
namespace TrackerMobile
{
	public class GetSTDashboardResponse
	{
		public GetSTDashboardResponse()
		{
		}
		public GetSTDashboardResult GetSTDashboardResult { get; set;}
	}

	public class GetIDDashboardResponse
	{
		public GetIDDashboardResponse()
		{
		}
		public GetIDDashboardResult GetDashboardResult {get; set;}
	}
}
