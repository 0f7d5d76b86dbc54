/*
 * Code-behind for the month view: it builds the XAML layout. On a calendar-icon tap it looks up
 * the picker named Calendar, keeps it in a field and focuses it. The unfocus handler forwards to
 * that stored picker.
 */
using System;
using Core;
using Core.Models;
using Core.Views;
using Xamarin.Forms;

namespace TrackerMobile
{
    public partial class MonthDetailPage : ExtendedContentPage
    {
        #region Fields

        private ExtendedDatePicker _calendar;

        #endregion Fields

        [Hockey]
        public MonthDetailPage() : base()
        {
            InitializeComponent();
        }

        public void OnCalendarIconClick(object sender, EventArgs e)
        {
            _calendar = this.FindByName<ExtendedDatePicker>("Calendar");
            if (_calendar != null)
            {
                _calendar.Focus();
            }
        }

        public void OnCalendarElementUnfocused(object sender, EventArgs e)
        {
            // Uses the picker stored by the icon handler, so it depends on that handler having run
            // first.
            _calendar.OnCalendarElementUnfocused(sender);
        }
    }
}
