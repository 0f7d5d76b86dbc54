/*
 * Reply shapes for order history and new-report orders. OrderNewReportResult is typed as the bare
 * BaseResult, and GetOrderHistory is itself the result type.
 */
namespace TrackerMobile
{
	public class GetOrderHistoryResponse
	{
		public GetOrderHistoryResponse()
		{
		}
		public GetOrderHistory GetOrderHistory { get; set;}
	}

	public class OrderNewReportResponse
	{
		public OrderNewReportResponse()
		{
		}
		public BaseResult OrderNewReportResult {get; set;}
	}

	public class GetOrderHistory : BaseResult
	{
		public GetOrderHistory()
		{
		}

	}
}
