/*
 * Sets up and drives the app's top-level navigation. On construction it registers page and
 * view-model pairs, loads stored credentials and opens either the main screen or the login page.
 * Login calls the tracker service and saves the credentials on success. BuildMainScreen shows a
 * splash, fetches this month's person data within a time limit and picks an admin or user screen
 * by how many persons come back. Navigation tracks the current navigation page, and the busy flag
 * is mirrored onto that page's view model, while menu screens share one MasterDetailPage whose
 * Detail is swapped by SetRootPage.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using Core;
using Xamarin.Forms;
using XLabs.Forms.Mvvm;
using Core.Services;
using Core.Models;
using Core.Logging;

namespace TrackerMobile
{
	public class App : Application
	{		
        /// <summary>
        /// Start timer value
        /// </summary>
        const int TIMER = 30;
		/// <summary>
		/// Set both by Create and by the constructor, and read through Instance by static helpers
		/// such as SetIsBusy.
		/// </summary>
		static App instance;

        IConfig config;
		IAppPropertyStore appProperties;
		IAccountStore secureAccount;
        public static TrackerAppSettings AppSettings { get; set; }	  		
        public static App Instance{ get{ return instance; } }
		/// <summary>
		/// Each of the three service properties resolves its implementation through
		/// DependencyService on first read and caches it; a null result is not cached, so it is
		/// looked up again on the next read.
		/// </summary>
		public IConfig Config { get { return config ?? (config = DependencyService.Get<IConfig>()); } }
        public IAppPropertyStore PropertyStore { get { return appProperties ?? (appProperties = DependencyService.Get<IAppPropertyStore>()); } }
        public IAccountStore AccountStore { get { return secureAccount ?? (secureAccount = DependencyService.Get<IAccountStore>()); } }
        /// <summary>
        /// Replaced by CreateNavPage, SetMainPage and SetRootPage, and used by GetMainVm to find
        /// the view model that receives the busy flag.
        /// </summary>
        public NavigationPage Navigation { get; set; }

        public IdentityModel Identity { get; private set; }

	    private bool isBusy;
	    /// <summary>
	    /// The setter logs the change and copies it to the current page's view model, skipping the
	    /// write when that view model already holds the same value.
	    /// </summary>
	    private bool IsBusy
	    {
            get { return isBusy; }
	        set
	        {
	            isBusy = value;
                Logger.Trace(isBusy ? "is busy busy" : "not busy at all", "IsBusy");
	            if (GetMainVm() != null && GetMainVm().IsBusy != value)
	            {
                    GetMainVm().IsBusy = value;
	            }	            
	        }
	    }

        /// <summary>
        /// Static entry point for view models; CallerMemberName fills caller with the calling
        /// member's name when it is not passed, and it is used only in the trace.
        /// </summary>
        public static void SetIsBusy(bool _isBusy, [System.Runtime.CompilerServices.CallerMemberName]string caller = null)
        {
            Logger.Trace(string.Format("{0} : Setting busy to : {1}", caller ?? string.Empty, _isBusy), "SetIsBusy");

            Instance.IsBusy = _isBusy;
        }


        MasterDetailPage masterDetailPage;

		/// <summary>
		/// Factory used in place of the protected constructor; the assignment repeats what the
		/// constructor already did.
		/// </summary>
		public static App Create(){ return instance = new App(); }

        [Hockey]
        protected App()
        {
            // Set before any page is built, because Create assigns instance only after the
            // constructor returns.
            instance = this;

            CoreViewModel.SetTranslator(new Translate());
            // Must run before the first ViewFactory.CreatePage call below, or the factory has no
            // page registered for the view model.
            RegisterMVVM();

            // The null-conditional call means a missing account store leaves Identity null, which
            // leads to the login page.
            Identity = AccountStore?.Get<IdentityModel>(Constants.UserCredsKey, Constants.ServiceId);

            // Only a non-null identity that passes IsNotEmpty skips the login form.
            if (Identity != null && Identity.IsNotEmpty())
            {
                BuildMainScreen();
            }
            else
            {
                SetMainPage<LoginViewModel>();
            }
        }

        /// <summary>
        /// A malformed link or a failure to open it is logged and swallowed, so callers never see
        /// an error.
        /// </summary>
        public static void OpenLink(string clientLink)
        {
            try
            {
                var uri = new Uri(clientLink);
                Device.OpenUri(uri);
            }
            catch (Exception e)
            {
                Logger.LogException(e, null);
            }
        }

        /// <summary>
        /// Returns Constants.SuccessfulLogin on HTTP 200; otherwise it returns a message for the
        /// user. That is the invalid-login text for an authorization failure, the server's
        /// description for a parseable 400 response, and the generic service error in every other
        /// case. Callers compare the result with SuccessfulLogin to tell success from failure.
        /// </summary>
        public async Task<string> Login(string username, string password)
        {
            var client = new TrackerClient();
            var result = await client.Login(username, password);
            if (result.StatusCode == System.Net.HttpStatusCode.OK)
            {
                // The server data goes into IdentityContext and the typed credentials are
                // persisted, so the next start can skip the login form.
                IdentityContext.Set(result.Data);
                Identity = new IdentityModel { UserName = username, Password = password };
                SaveIdentity();
                return Constants.SuccessfulLogin;
            }
            // Checked before the 400 branch, so an authorization failure gets the translated
            // message even when a BadRequest exception is also present.
            if (result.Data != null && result.Data.error == Constants.AuthorizationFail)
            {
                return Translate.GetString("invalidLogin");
            }
            if (result.StatusCode == System.Net.HttpStatusCode.BadRequest && result.Exception != null)
            {
                ApiExceptionContent exception = null;
                try
                {
                    exception = result.Exception.GetContentAs<ApiExceptionContent>();
                }
                catch(Exception)
                {
                    // If the error body cannot be parsed, this fixed fallback description is
                    // returned instead of the generic service error.
                    exception = new ApiExceptionContent
                    {
                        error = "Parse error",
                        error_description = "Неправильный ответ сервера"
                    };
                }

                // A body that deserializes to null falls through to the generic service error.
                if (exception != null)
                {
                    return exception.error_description;
                }               
            }

            return Translate.GetString("serviceError");
        }

        [Hockey]
        public void LogOut(string reasonMessage = null, Action<LoginViewModel, Page> action = null, bool isSafeLogout = false)
        {
            if (!isSafeLogout)
            {
                Identity.Password = string.Empty;
                Identity.UserName = string.Empty;
                Identity.IsAdmin = false;
                SaveIdentity();
                IdentityContext.Clear();
            }

            Logger.Trace("User has been logged out. Reason: " + (!String.IsNullOrWhiteSpace(reasonMessage) ? reasonMessage : "unknown") + ".", "LogOut");

            SetMainPage<LoginViewModel>(action);
        }

        [Hockey]
        public async void BuildMainScreen()
        {
            MainPage = new SplashPage();
            
            var dataReceived = false;
            List<Person> persons = null;
            DateTime date = DateTime.Now;

            // Polls dataReceived every 100 ms and logs the remaining seconds once per second:
            // TIMER outer passes of ten checks give about 30 seconds. A reply after 2.3 s ends it
            // at the next check.
            var timerTask = Task.Run(async () =>
            {
                Logger.Trace("Started server response waiting timer", "BuildMainScreen");
                for (int i = 0; i < TIMER; i++)
                {
                    for (int j = 0; j < 10; j++)
                    {
                        if (dataReceived)
                        {
                            return;
                        }
                        await Task.Delay(100);
                    }
                    Logger.Trace((TIMER - i) + " seconds left", "BuildMainScreen");
                }
            });

            // Only the timer is awaited, so the outcome depends on what persons holds when the
            // timer ends, whether the fetch failed, timed out or finished.
            var mainTask = Task.Run(async () =>
            {
                try
                {
                    persons = await TrackerAPI.GetAllPersonData(date.Year, date.Month);
                }
                finally
                {
                    // Setting this flag ends the timer early, so the main screen opens as soon as
                    // the data arrives, or the login form as soon as the fetch fails.
                    dataReceived = true;
                }
            });

            await timerTask;
            // A null or empty list is treated as no response.
            if (persons != null && persons.Count > 0)
            {
                Logger.Trace("Server response received, opening main page", "BuildMainScreen");

                // More than one person marks the user as admin, saves that with the identity and
                // opens the admin screen with the whole list; exactly one opens the user screen
                // with that single record.
                if (persons.Count > 1)
                {
                    Identity.IsAdmin = true;
                    SaveIdentity();

					Utils.SetProperty(nameof(Identity), Identity);
                    CreateMenuPage<MenuViewModel, MainAdminViewModel>((vm, page) =>
                    {
                        // The view model is marked busy before Init receives the data.
                        vm.IsBusy = true;
                        vm.Init(persons);
                    });
				}
                else
                {
					Utils.SetProperty(nameof(Identity), Identity);
                    CreateMenuPage<MenuViewModel, MainUserViewModel>((vm, page) =>
                    {
                        vm.IsBusy = true;
                        vm.Init(persons[0]);
                    });
                }              
            }
            else
            {
                Logger.Trace("No server response received, opening login page", "BuildMainScreen");
                // LoginViewModel.Init prefills the stored credentials and shows the no-response
                // message.
                SetMainPage<LoginViewModel>((vm,p) => vm.Init(Identity));
            }                     
        }

        /// <summary>
        /// Called after login, logout and admin detection to persist Identity under the fixed
        /// credentials key and service id.
        /// </summary>
        public void SaveIdentity()
        {          
            AccountStore.Save(Constants.UserCredsKey, Identity, Constants.ServiceId);
        }

		/// <summary>
		/// Builds the menu page and a navigation page for TRoot, which pageInitialiser prepares. It
		/// puts them as master and detail of a new MasterDetailPage, which replaces any earlier one
		/// and becomes the main page.
		/// </summary>
		public void CreateMenuPage<TMenu, TRoot>(Action<TRoot, Page> pageInitialiser = null)
			where TMenu : ViewModel where TRoot : ViewModel
		{
			var menu = ViewFactory.CreatePage<TMenu, Page>();
			var root = CreateNavPage<TRoot>(pageInitialiser);

			masterDetailPage = new MasterDetailPage();
			// Every drawer open or close sends a CloseKeyboard message with the master-detail page
			// as sender.
			masterDetailPage.IsPresentedChanged += (sender, e) => MessagingCenter.Send(masterDetailPage, "CloseKeyboard");

			masterDetailPage.Detail = root;
			masterDetailPage.IsPresented = false;
			masterDetailPage.Master = menu;

			MainPage = masterDetailPage;

			// Tells the menu which detail page it starts on; this is skipped if the menu's binding
			// context is not a MenuViewModel.
			var vm = menu.BindingContext as MenuViewModel;
			vm?.InitialPageSet(root);
		}

		public void CloseMenu()
		{
			if (masterDetailPage != null)
				masterDetailPage.IsPresented = false;
		}

        /// <summary>
        /// Does nothing until a menu screen exists. Otherwise it creates a fresh navigation page
        /// for T, hands it to afterPush before it becomes the detail, and hides the drawer.
        /// </summary>
        public void SetRootPage<T>(Action<Page> afterPush= null) where T : ViewModel
        {
            if (masterDetailPage != null)
            {
                var root = CreateNavPage<T>();
                if (afterPush != null)
                    afterPush(root);

                masterDetailPage.Detail = root;
                masterDetailPage.IsPresented = false;
            }
        }

		/// <summary>
		/// Swaps in an existing page as detail. For an ExtendedNavigationPage, the MainUserPage is
		/// looked up at stack index 1 for admins, above the admin root, or at index 0 otherwise,
		/// and its plot model is cleaned first. Exceptions are only traced, and the detail stays
		/// unchanged if one is thrown before the assignment.
		/// </summary>
		public void SetRootPage(Page page)
		{
		    if (masterDetailPage != null)
		    {
		        try
		        {
		            MainUserPage mainPage = null;
		            var extPage = page as ExtendedNavigationPage;
		            if (extPage != null)
		            {
		                Navigation = extPage;
                        // this is a very ugly way of obtaining a reference to the underlying OxyPlot model
		                if (Identity.IsAdmin)
		                {
		                    if (Navigation.Navigation.NavigationStack.Count > 1)
		                    {
		                        mainPage = Navigation.Navigation.NavigationStack[1] as MainUserPage;
		                    }
		                }
		                else
		                {
		                    if (Navigation.Navigation.NavigationStack.Count > 0)
		                    {
		                        mainPage = Navigation.Navigation.NavigationStack[0] as MainUserPage;
		                    }
		                }
                        if (mainPage != null)
						{
							mainPage.CleanOxyPlotModel();
						}
                    }

                    masterDetailPage.BackgroundColor = Styles.GreenColor;
                    masterDetailPage.Detail = page;
		            masterDetailPage.IsPresented = false;
		        }
		        catch(Exception ex)
		        {
		            Logger.Trace("Exception: " + ex, "SetRootPage");
		        }		        
		    }		    
		}


		protected void RegisterMVVM()
        {
			ViewFactory.Register<LoginViewPage, LoginViewModel>();
			ViewFactory.Register<MainUserPage, MainUserViewModel>();
			ViewFactory.Register<MainAdminPage, MainAdminViewModel>();
			ViewFactory.Register<MonthDetailPage, MonthDetailViewModel>();
			ViewFactory.Register<DayDetailsPage, DayDetailsViewModel>();
			ViewFactory.Register<SettingsPage, SettingsViewModel>();
			ViewFactory.Register<ReportsPage, ReportsViewModel>();
			ViewFactory.Register<AdminUtilsPage, AdminUtilsViewModel>();
			ViewFactory.Register<AttendancePage, AttendanceViewModel>();
			ViewFactory.Register<TemporaryPassesPage, TemporaryPassesViewModel>();
			ViewFactory.Register<SetPassPage, SetPassViewModel>();
            ViewFactory.Register<WhoWherePage, WhoWhereViewModel>();
			ViewFactory.Register<MenuPage, MenuViewModel>();
        }

		/// <summary>
		/// Also stores the new page in Navigation, so the busy flag follows the newest root page.
		/// </summary>
		protected NavigationPage CreateNavPage<T>(Action<T, Page> pageInitialiser = null) where T : ViewModel
		{			
			var page = ViewFactory.CreatePage(pageInitialiser);			
		    Navigation = new ExtendedNavigationPage(page)
		    {
		        BarTextColor = Styles.NavigationBarTextColor,
		        BarBackgroundColor = Styles.GreenColor
		    };
		    return Navigation;
		}

        /// <summary>
        /// Replaces the whole main page with a bare navigation page; masterDetailPage keeps its
        /// previous reference.
        /// </summary>
        protected void SetMainPage<T>(Action<T, Page> initialiser = null) where T : ViewModel
		{
			var page = ViewFactory.CreatePage<T,Page>(initialiser);
              
	        Navigation = new ExtendedNavigationPage(page)
	        {
	            BarTextColor = Styles.NavigationBarTextColor,
	            BarBackgroundColor = Styles.GreenColor
	        };

			MainPage = Navigation;
		}

	    /// <summary>
	    /// The is check also rejects a null binding context; null is traced and returned when there
	    /// is no navigation page, current page or view model.
	    /// </summary>
	    private ViewModel GetMainVm()
	    {
            if (Navigation != null && Navigation.CurrentPage != null && Navigation.CurrentPage.BindingContext != null
	            && Navigation.CurrentPage.BindingContext is ViewModel)
            {
                return Navigation.CurrentPage.BindingContext as ViewModel;
            }
	        Logger.Trace("No main VM!!!", "GetMainVm");
	        return null;
	    }
	}
}
