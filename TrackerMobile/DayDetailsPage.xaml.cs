/*
 * Code-behind for the day details view: it builds the XAML layout and passes calendar-icon taps
 * and focus loss on to the Calendar date picker.
 */
using System;
using Core;
using Core.Models;
using Core.Views;
using Xamarin.Forms;

namespace TrackerMobile
{
    public partial class DayDetailsPage : ExtendedContentPage
    {
        #region Constructor

        [Hockey]
        public DayDetailsPage() : base()
        {
            InitializeComponent();
        }

        #endregion Constructor

        #region Methods

        public void OnCalendarIconClick(object sender, EventArgs e)
        {
            if (Calendar != null)
            {
                // Unfocusing first means the Focus call below starts from an unfocused picker,
                // even when the picker already had focus.
                Calendar.Unfocus();
                Calendar.Focus();
            }
        }

        public void OnCalendarElementUnfocused(object sender, EventArgs e)
        {
            Calendar.OnCalendarElementUnfocused(sender);
        }

        #endregion
    }
}
