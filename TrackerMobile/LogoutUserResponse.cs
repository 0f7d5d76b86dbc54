/*
 * Reply shape for logout. It declares no properties at all.
 */
namespace TrackerMobile
{
	public class LogoutUserResponse
	{
		public LogoutUserResponse()
		{
		}
	}
}
