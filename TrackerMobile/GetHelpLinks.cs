/*
 * Reply shape for help links: a response holding one result with no added fields.
 */
namespace TrackerMobile
{
	public class GetHelpLinksResponse
	{
		public GetHelpLinksResponse()
		{
		}
	
		public GetHelpLinksResult GetHelpLinksResult {get; set;}
	}

	public class GetHelpLinksResult : BaseResult
	{
		public GetHelpLinksResult()
		{
		}
	}
}
