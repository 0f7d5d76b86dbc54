/*
 * Keeps the signed-in user's AuthModel in one static instance that App.Instance.AccountStore
 * backs. Current reads the store the first time it is read, and again after Clear. Set saves the
 * model and then replaces the instance. Clear deletes the stored entry and nulls the instance, so
 * the next read of Current reloads from the store.
 */
using Newtonsoft.Json;
using Xamarin.Forms;
using Newtonsoft.Json.Converters;

namespace TrackerMobile
{
    public class IdentityContext
    {
        static IdentityContext _current;
        public IdentityContext()
        {

        }


        public AuthModel User { get; set; }

        static void Load()
        {
            var user = App.Instance.AccountStore.Get<AuthModel>(Constants.UserAuthKey, Constants.ServiceId);
            _current = new IdentityContext
            {
                User = user
            };
        }

        public static void Set(AuthModel user)
        {
            App.Instance.AccountStore.Save<AuthModel>(Constants.UserAuthKey, user, Constants.ServiceId);
            _current = new IdentityContext
            {

                User = user
            };
        }

        /// <summary>
        /// True only when the model has a non-empty access_token, so a saved error reply with no
        /// token counts as signed out.
        /// </summary>
        public bool IsAuthenticated { get { return !string.IsNullOrEmpty(GetToken()); } }

        public string GetToken()
        {
            return User != null ? User.access_token : null;
        }

        public static IdentityContext Current { get { if (_current == null)
                {
                    Load();
                }
                return _current;
            } }

        public static void Clear()
        {
            App.Instance.AccountStore.Delete(Constants.UserAuthKey, Constants.ServiceId);
            _current = null;
        }
    }
}
