/*
 * Reply shape for the credit report: one result derived from BaseResult, with no fields of its
 * own.
 */
namespace TrackerMobile
{
	public class GetCreditReportResponse
	{
		public GetCreditReportResponse()
		{
		}
		public GetCreditReportResult GetCreditReportResult {get; set;}
	}

	public class GetCreditReportResult: BaseResult
	{
		public GetCreditReportResult()
		{
		}
	}

}
