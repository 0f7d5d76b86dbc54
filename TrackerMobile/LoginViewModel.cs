/*
 * Backs the login form by holding the user name, password and error text with change
 * notifications. Its command checks that both fields are filled, then calls App.Login. Success
 * hands over to App.BuildMainScreen; any other result is shown as the error and the busy state is
 * cleared.
 */
using Core;
using Core.Logging;
using Xamarin.Forms;

namespace TrackerMobile
{
	public class LoginViewModel : CoreViewModel
	{
		private string userName;
		private string password;
        private string errorMessage;
		private Command _LoginCommand;

        public LoginViewModel()
        {
            IsBusy = false;
        }

        /// <summary>
        /// Used when the main screen got no data: prefills the stored credentials and shows the
        /// no-response message.
        /// </summary>
        public void Init(Core.Models.IdentityModel identity)
        {
            ErrorMessage = Translate.GetString("noServerResponse");
            UserName = identity.UserName;
            Password = identity.Password;
        }

		public string UserName
		{
			get { return userName; }
			set
			{
				userName = value;
				raisePropertyChanged("UserName");
			}
		}

		public string Password
		{
			get { return password; }
			set
			{
				password = value;
				raisePropertyChanged("Password");
			}
		}

        public string ErrorMessage
        {
            get { return errorMessage; }
            set
            {
                errorMessage = value;
                raisePropertyChanged("ErrorMessage");
            }
        }

		public Command LoginCommand
		{
			// Created on first read and reused afterwards.
			get { return _LoginCommand ?? (_LoginCommand = new Command(ExecuteLoginCommand)); }
		}

        [Hockey]
        private async void ExecuteLoginCommand()
        {
            // The user name is checked first, so with both fields blank only its message shows.
            if (string.IsNullOrWhiteSpace(UserName))
            {
                ErrorMessage = Translate.GetString("pleaseEnterUserName");
                return;
            }
            if (string.IsNullOrWhiteSpace(Password))
            {
                ErrorMessage = Translate.GetString("pleaseEnterPassword");
                return;
            }
            ErrorMessage = string.Empty;
            IsBusy = true;
            var loginResult = await App.Instance.Login(UserName, Password);
            if (loginResult == Constants.SuccessfulLogin)
            {
                // Busy stays on here, because BuildMainScreen replaces the page with the splash
                // screen.
                App.Instance.BuildMainScreen();
            }
            else
            {
                IsBusy = false;
                // Also clears the app-level flag, which is mirrored to the current page's view
                // model.
                App.SetIsBusy(false, "ExecuteLoginCommand");
                ErrorMessage = loginResult;
            }
        }
	}
}
