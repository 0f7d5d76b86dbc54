/*
 * Reply shapes for the username request and password reset. Each response wraps one result that
 * adds nothing to BaseResult.
 */
namespace TrackerMobile
{
	public class RequestUserNameResponse
	{
		public RequestUserNameResponse() {
		}
		public RequestUserNameResult RequestUserNameResult {get; set;}
	}

	public class RequestUserNameResult : BaseResult
	{
		public RequestUserNameResult() {
		}
	}

	public class ResetPasswordResponse
	{
		public ResetPasswordResponse()
		{
		}
		public ResetPasswordResult ResetPasswordResult {get; set;}
	}

	public class ResetPasswordResult : BaseResult
	{
		public ResetPasswordResult() {
		}
	}
}
