/*
 * A date picker limited to 2000 through 2050 that starts on today's date. When told that its
 * calendar element lost focus, it copies the chosen date into the Person stored under
 * "PersonInfo", including the year of each entry in its days. It then asks the bound CoreViewModel
 * to reload for that person.
 */
using System;
using Xamarin.Forms;
using Core.Models;

namespace Core.Views
{
	public class ExtendedDatePicker : DatePicker
    {
        public ExtendedDatePicker() : base()
		{
			// The allowed range runs from 1 January 2000 to 31 December 2050.
			this.MinimumDate = new DateTime(2000, 1, 1);
			this.MaximumDate = new DateTime(2050, 12, 31);
			this.Date = DateTime.Now;
		}
		public void OnCalendarElementUnfocused(object sender)
		{
			// Does nothing when no Person is stored under this key.
			var p = Utils.GetProperty<Person>("PersonInfo");
			if (p != null)
			{
				// Reads the date from the sender and casts it to DatePicker, so the caller passes
				// the picker itself.
				DateTime d = ((DatePicker)sender).Date;
				p.year = d.Year;
				foreach (var day in p.days)
				{
					day.year = p.year;
				}
				p.month = d.Month;
				p.day = d.Day;

				// Expects the BindingContext to be a CoreViewModel. The background turns green and
				// IsBusy is set before Init reloads with the updated person.
				var viewModel = BindingContext as CoreViewModel;
				this.BackgroundColor = Styles.GreenColor;
				viewModel.IsBusy = true;
				viewModel.Init(p);
			}
		}
	}
}
