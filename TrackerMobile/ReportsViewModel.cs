/*
 * Builds a one-entry reports menu whose entry opens the attendance page. Choosing an entry through
 * SelectedItem runs its ItemCommand if CanExecute allows, then clears the selection. The command
 * pushes an AttendanceViewModel page and calls Init on it, which starts loading today's
 * attendance.
 */
using Core;
using Xamarin.Forms;
using Core.Models;
using Core.Services;

namespace TrackerMobile
{
    public class ReportsViewModel : CoreViewModel
    {
        private ReportInfo _selectedItem; 

        public ReportsViewModel()
        {
            ReportsItems = new ObservableCollectionFast<ReportInfo>()
            {
                new ReportInfo { 
					Text = "Проверить посещение", 
					IsLastAnswer = false, 
                    ItemCommand = new Command(OpenAttendancePage)
                }
            };
        }

        public ObservableCollectionFast<ReportInfo> ReportsItems { get; set; }


        private void OpenAttendancePage()
        {
            IsBusy = true;
            try
            {
                // The page is pushed only when AcquireTapLock returns true, and ReleaseTapLock
                // runs in finally even if the push throws.
                if (this.AcquireTapLock())
                {
                    Navigation.PushAsync<AttendanceViewModel>((vm, page) =>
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

        public ReportInfo SelectedItem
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

                    // Re-entering the setter with null only raises the change, which ends the
                    // recursion and lets the same entry be chosen again.
                    SelectedItem = null;
                }
            }
        }

        public class ReportInfo
        {
            public string Text { get; set; }
            public bool IsLastAnswer { get; set; }
            public Command ItemCommand { get; set; }
        }
    }
}
