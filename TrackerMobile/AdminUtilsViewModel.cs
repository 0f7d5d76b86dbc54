/*
 * Builds a one-entry admin menu whose entry opens the temporary passes page. Picking an entry
 * through SelectedItem runs its ItemCommand when CanExecute allows, then clears the selection. The
 * command pushes a TemporaryPassesViewModel page inside the tap lock and calls Init on the new
 * view model.
 */
using Xamarin.Forms;
using Core;
using Core.Models;
using Core.Services;

namespace TrackerMobile
{
    public class AdminUtilsViewModel : CoreViewModel
    {
        private AdminInfo _selectedItem;

        public AdminUtilsViewModel()
        {
            AdminItems = new ObservableCollectionFast<AdminInfo>()
            {
                new AdminInfo { 
					Text = "Временные пропуски", 
					IsLastAnswer = false, 
                    ItemCommand = new Command(OpenTemporaryPassesPage)
				}
            };
        }

        public ObservableCollectionFast<AdminInfo> AdminItems { get; set; }

        private void OpenTemporaryPassesPage()
        {
            IsBusy = true;
            try
            {
                // The page is pushed only when AcquireTapLock returns true, and the finally block
                // calls ReleaseTapLock even if the push throws.
                if (this.AcquireTapLock())
                {
                    Navigation.PushAsync<TemporaryPassesViewModel>((vm, page) =>
                    {
                        vm.Init();
                    });
                }
            }
            finally 
            {
                this.ReleaseTapLock();
            }
        }

        public AdminInfo SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                this._selectedItem = value;
                this.raisePropertyChanged("SelectedItem");

                if (this._selectedItem != null)
                {
                    var command = this._selectedItem.ItemCommand;
                    if (command.CanExecute(null))
                    {
                        command.Execute(null);
                    }

                    // Clearing re-enters this setter with null, which only raises the change and
                    // stops, so the bound list can offer the same entry again.
                    SelectedItem = null;
                }
            }
        }

        public class AdminInfo
        {
            public string Text { get; set; }
            public bool IsLastAnswer { get; set; }
            public Command ItemCommand { get; set; }
        }
    }
}
