/*
 * Replaces the application's main page with a given Xamarin.Forms Page.
 */
using Xamarin.Forms;

namespace Core
{
    public interface IPageService
    {
        void SetMainPage(Page page);
    }
}
