/*
 * Reply shape for IDP data: a response wrapping one result that adds no fields.
 */
namespace TrackerMobile
{
	public class GetIDPDataResponse
	{
		public GetIDPDataResponse() {
		}
		public GetIDPDataResult GetIDPDataResult {get; set;}
	}

	public class GetIDPDataResult : BaseResult
	{
		public GetIDPDataResult() {
		}
	}
}
