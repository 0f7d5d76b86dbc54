/*
 * Reply shape for the quiz: a response wrapping one empty result.
 */
namespace TrackerMobile
{
	public class GetQuizResponse
	{
		public GetQuizResponse()
		{
		}
		public GetQuizResult GetQuizResult {get;set;}
	}

	public class GetQuizResult : BaseResult
	{
		public GetQuizResult()
		{
		}
	}
}
