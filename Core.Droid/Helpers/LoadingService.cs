/*
 * Shows and hides the Acr.UserDialogs loading dialog; Show has a default message.
 */
using Acr.UserDialogs;

namespace Core.Droid.Helpers
{
	public class LoadingService : ILoadingService
	{
		public void Show (string message = "Загрузка...")
		{
			UserDialogs.Instance.ShowLoading (message);
		}

		public void Hide ()
		{
			UserDialogs.Instance.HideLoading ();
		}
	}
}
