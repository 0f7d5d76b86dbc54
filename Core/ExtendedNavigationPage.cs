/*
 * Navigation page that lets the current page's view model intercept the back button: a
 * CoreViewModel whose HandleBackPressed returns true consumes the press, otherwise default
 * navigation applies.
 */
using Xamarin.Forms;


namespace Core
{
	public class ExtendedNavigationPage : NavigationPage
	{
		public ExtendedNavigationPage (Page root) : base (root)
		{
		}

		public ExtendedNavigationPage () {
		}
		protected override bool OnBackButtonPressed() {

			if (this.CurrentPage != null && this.CurrentPage.BindingContext != null) {
				var coreVm =(this.CurrentPage.BindingContext as CoreViewModel);
				if (coreVm != null && coreVm.HandleBackPressed (this.CurrentPage)) {
					return true;
				}
			}




			return base.OnBackButtonPressed();
		}
	}
}
