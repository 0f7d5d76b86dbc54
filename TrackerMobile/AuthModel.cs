/*
 * Holds an authentication reply: an access token with its type and expiry, or an error and
 * description.
 */
using Newtonsoft.Json;

namespace TrackerMobile
{
    public class AuthModel
    {
        public AuthModel()
        {
        }

        public string access_token { get; set; }

        public string token_type { get; set; }

        public int expires_in { get; set; }

        public string error { get; set; }

        public string error_description { get; set; }
    }
}
