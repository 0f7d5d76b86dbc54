/*
 * Static settings: the account-store service and key names, login error and success codes, a first
 * year, and a tolerance for comparing doubles.
 */
using Xamarin.Forms;
using Core.Helpers;

namespace TrackerMobile
{
	public static class Constants
	{
        public static readonly string ServiceId = "tracker1";
        public static readonly string UserAuthKey = "tracker_user_auth";
        public static readonly string UserCredsKey = "tracker_user_creds1";

        public static readonly string AuthorizationFail = "invalid_grant";
        public static readonly string SuccessfulLogin = "login_success";
        public static readonly int TrackerStartYear = 2014;
        /// <summary>
        /// MainUserPage treats any day whose absolute hours fall below this as having no recorded
        /// work.
        /// </summary>
        public static readonly double Epsilon = 0.000001;
	}
}
