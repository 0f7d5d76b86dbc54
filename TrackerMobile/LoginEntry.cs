/*
 * Xamarin.Forms Entry subclass that adds no behaviour of its own.
 */
using Xamarin.Forms;

namespace TrackerMobile
{
    public class LoginEntry: Entry
    {
        public LoginEntry()
        {
        }
    }
}
