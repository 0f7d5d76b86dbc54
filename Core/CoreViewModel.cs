/*
 * Base view model that holds one busy flag shared by every instance, looks up localized text and
 * wraps the main page's alert and action-sheet dialogs. Setting IsBusy changes static state under
 * a lock and raises a change notification. It then posts showing or hiding the loading overlay to
 * the main thread. L resolves keys through a translator set once with SetTranslator, falling back
 * to TranslateCommon. The dialog helpers pass their texts through L unless DisplayAlert is told to
 * skip it. Commands are cached per calling property name, and subclasses may override back
 * handling, Refresh, Init and FillPersonData.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;


using System.Runtime.CompilerServices;
using System.ComponentModel;

using System.Collections.Generic;

using XLabs.Forms.Mvvm;

using Core.Logging;
using Core.Services;
using Core.Models;

namespace Core
{

	public class CoreViewModel : ViewModel, ITapLock
	{
		/// <summary>
		/// Shared by all view models and null until SetTranslator is called; while null, L uses
		/// TranslateCommon alone.
		/// </summary>
		static ITranslate _translator;

		protected Dictionary <string ,Command> commands = new  Dictionary<string, Command> ();
		public CoreViewModel()
		{
			// Resolved once per instance at construction; the IsBusy setter shows and hides the
			// overlay through it.
			loadingService = DependencyService.Get<ILoadingService>();
		}

		public static void SetTranslator(ITranslate translator)
		{
			_translator = translator;
		}

		/// <summary>
		/// Static because the flag it guards is static.
		/// </summary>
		private static object isBusyLock = new object ();
		ILoadingService loadingService;
		IConfig config;
		public IConfig Configuration {
			get {
				// Resolved on first access and then cached for this instance.
				return config ?? (config = DependencyService.Get<IConfig> ());

			}
		}

		public TapLockVars TapLockVars { get; set; }

		/// <summary>
		/// Returning true consumes the back press; ExtendedNavigationPage calls this for the
		/// current page's view model.
		/// </summary>
		public virtual bool HandleBackPressed (Page page)
		{
			return false;
		}

		string _Title;

		/// <summary>
		/// Gets or sets the title.
		/// </summary>
		public string Title {
			get{ return _Title;}
			set { this.SetProperty (ref _Title, value); }
		}

		public virtual void Refresh()
		{
			
		}

		/// <summary>
		/// Both are static, so marking one view model busy is seen by every other. busyChanges
		/// counts transitions so a delayed auto-hide can tell whether a newer change happened.
		/// </summary>
		static bool isBusy;
		static int busyChanges;
		protected virtual void raisePropertyChanged([CallerMemberName] string propertyName = null)
		{
			OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
		}
		/// <summary>
		/// Gets or sets a value indicating whether this instance is busy.
		/// </summary>
		public bool IsBusy {
			get {

				return isBusy;
			}

			set {
				lock (isBusyLock) {
					if (isBusy != value) {
						isBusy = value;
						// Example: this change captures 3. If the flag goes false (4) and true
						// again (5) within five seconds, 3 no longer equals 5 and the older
						// delayed task does nothing.
						var change = ++busyChanges;
						raisePropertyChanged ("IsBusy");

						// The overlay work is posted to the main thread and runs after the lock is
						// released, so it is safe to set IsBusy from background threads.
						RunOnUIThread(async () => {
							
							if (value) {
								Logger.Trace ("Showing busy indicator","IsBusy");

								loadingService.Show("Загрузка...");
								// If still busy after five seconds with no change since, the flag is
								// cleared and the overlay hidden without raising a property change,
								// so bindings keep showing true until the next change.
								await Task.Delay(5000);
								if(isBusy && change == busyChanges){

									isBusy = false;

									Logger.Trace("Autohiding busy indicator after 5 sec","IsBusy");


									loadingService.Hide();


								}
							} else {
								Logger.Trace("Hiding busy indicator","IsBusy");

								loadingService.Hide();
							}

						});
					
					}


				}
			}
		}

		public void RunOnUIThread(Action a)
		{

			Device.BeginInvokeOnMainThread(a);

		}

		/// <summary>
		/// The default accept and cancel texts also go through L; the task yields true when the
		/// accept button is chosen.
		/// </summary>
		public Task<bool> DisplayAlertPrompt(string title, string message, string accept="alertOK", string cancel="Отменить" )
		{


			return Application.Current.MainPage.DisplayAlert (L(title), L(message),L(accept),L(cancel));

		}

		public static async Task DisplayAlert(string title, string message,string alertOk="alertOK", bool skipTranslate=false)
		{
			title= skipTranslate ? title : L (title);
			message=skipTranslate ? message : L (message);
			alertOk=skipTranslate ? alertOk : L (alertOk);


			await Application.Current.MainPage.DisplayAlert(title, message,alertOk);


		}

		public static async Task<bool> DisplayYesNoQuestion(string title, string message)
		{

			title = L (title);
			message = L (message);

			return  await Application.Current.MainPage.DisplayAlert(title, message,L("yes"), L("no"));


		}



		public static async Task<string> DisplayActions(string title, string cancel, string destruction, string[] buttons)
		{
			return await DisplayActions<string>(title, cancel, destruction, buttons, buttons);

		}

		public static async Task<T> DisplayActions<T>(string title,string cancel, string destruction, string[] buttons, T[] results)
		{
			// An empty results array means the chosen button text is returned. Otherwise the
			// lengths must match, so three buttons with two results throws.
			if (results.Length > 0 && results.Length != buttons.Length) {
				throw new Exception("The Display Actions method was not called with the proper parameters");
			}
			bool hasResults = results.Length > 0;

			title = L (title);
			cancel = L (cancel);
			destruction = L (destruction);

			List<String> buttonNames = new List<string > ();
			for (int i = 0; i < buttons.Length; i++) {
				string text = L(buttons[i]);

				buttonNames.Add(text);
			}

			var actionButtonName = await Application.Current.MainPage.DisplayActionSheet( title,  cancel,  destruction,  buttonNames.ToArray());

			// Matching is by localized text, so if two buttons translate to the same text, the
			// first index wins. Cancel, destruction or a dismissed sheet give -1 and default(T),
			// which is null for string.
			int index = buttonNames.IndexOf(actionButtonName);
			if (index >= 0) {				
				if (hasResults) {

					return  results [index];
				} else {
					// The cast goes through object because T is generic. Without results, T is
					// expected to be string, and any other T throws InvalidCastException.
					return (T)(object)buttons [index];
				}
			} else {
				return default(T);
			}

		}


		public static string L(string key)
		{
			if (_translator != null) {
				string translated = _translator.GetLocalizedString (key);

				// A blank answer, or one that just echoes the key, counts as untranslated. For
				// example, "yes" returned as "yes" falls back to TranslateCommon.
				if (String.IsNullOrWhiteSpace (translated) || translated == key) {

					translated = TranslateCommon.GetString (key);
				}

				return translated;
			} else {
				return TranslateCommon.GetString(key);
			}
		}

		/// <summary>
		/// Gets the command cached under the given property name, creating it from the given action on first use.
		/// </summary>
		/// <param name="propertyName">Property name.</param>
		protected Command GetCommand(Action action, [CallerMemberNameAttribute] string propertyName = null)
		{
			// Only the first action registered under a name is kept; later calls with a different
			// action return the cached command.
			if (!commands.ContainsKey (propertyName)) {
				commands.Add (propertyName, new Command (action));
			}
			return commands [propertyName];
		}

		public async void HandleError(){

			IsBusy = false;
		}

		/// <summary>
		///to  Fill the VM data from the given model
		/// </summary>
		/// <param name="person">Person.</param>
		public virtual void Init(Person person)
		{

		}

		/// <summary>
		/// To Fill the model from the given view model
		/// </summary>
		/// <param name="person">Person.</param>
		public virtual async void FillPersonData(Person person)
		{

		}
	}
}
