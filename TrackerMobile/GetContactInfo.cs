/*
 * Reply shape for contact info: the response wraps a result that adds nothing to BaseResult.
 */
namespace TrackerMobile
{
	public class GetContactInfoResponse
	{
		public GetContactInfoResponse()
		{
		}
		public GetContactInfoResult GetContactInfoResult {get; set;}
	}

	public class GetContactInfoResult : BaseResult
	{
		public GetContactInfoResult()
		{
		}

	}
}
