/*
 * Search bar that unfocuses itself on a "CloseKeyboard" message and uses a white cancel button.
 */
namespace Core.Views {
    using System;


    using Xamarin.Forms;

    public class ExtendedSearchBar : SearchBar {
        public ExtendedSearchBar() {
            MessagingCenter.Subscribe<MasterDetailPage>(this, "CloseKeyboard", (sender) => {
                this.Unfocus();
            });

            this.CancelButtonColor = Color.White;
        }
    }
}
