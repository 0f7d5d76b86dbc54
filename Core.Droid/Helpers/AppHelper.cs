using Xamarin.Forms;

namespace Core.Droid.Helpers
{
	public static class AppHelper
	{
		/// <summary>
		/// Registers the platform services that shared code resolves through DependencyService.
		/// </summary>
		public static void SetIoc ()
		{
			DependencyService.Register<IAccountStore, AccountStore> ();
			DependencyService.Register<ILoadingService, LoadingService> ();
		}
	}
}
