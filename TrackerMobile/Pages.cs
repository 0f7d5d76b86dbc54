/*
 * Seven page identifiers, numbered 0 to 6 in declaration order.
 */
using Xamarin.Forms;
namespace TrackerMobile
{
    public enum Pages
    {
        MainUser,
        MainAdmin,
        WhereUser,
        Settings,
        Reports,
        AdminUtils,
        WhoWhere
    }
}
