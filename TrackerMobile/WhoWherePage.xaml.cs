/*
 * Page and view model listing the people at a chosen site. The picker index in SelectedLocation
 * maps to a fixed site id. Setting it, or pulling to refresh, calls GetLocationData. That method
 * fetches the site's people from TrackerAPI, keeps those whose names contain SearchText ignoring
 * case, and assigns Persons, whose setter sorts them by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Models;
using Core.Views;
using OxyPlot;
using Xamarin.Forms;
using UserDialogs = Acr.UserDialogs.UserDialogs;

namespace TrackerMobile
{    
	public partial class WhoWherePage : PersonsContentPage<PersonLocation>
	{
        [Hockey]
		public WhoWherePage ()
		{
            this.InitializeComponent();
            // Hands the XAML list to the field inherited from PersonsContentPage.
            this.usersListView = this.UsersListView;

		}
	}

	public class WhoWhereViewModel : ViewModelForRefreshableElements
	{
		private ObservableCollectionFast<PersonLocation> _persons;
        private string _searchText;

		/// <summary>
		/// Starting site id, which SelectedLocation reports as picker index 1.
		/// </summary>
		int locationId = 179;

        public WhoWhereViewModel()
		{
            // Pull-to-refresh reloads the site the picker shows, the default one until another is chosen.
            this.RefreshAction = () => this.GetLocationData(this.locationId);
		}

		public ObservableCollectionFast<PersonLocation> Persons
		{
			get { return this._persons; }
			set
			{
				// Every assigned list is sorted by personName, so callers need not order it.
				this._persons = new ObservableCollectionFast<PersonLocation>((from p in value orderby p.personName select p));
                this.raisePropertyChanged("Persons");
			}
		}

        public string SearchText
        {
            get { return this._searchText; }
            // Setting SearchText only notifies; the filter takes effect on the next
            // GetLocationData call.
            set
            {
                this._searchText = value;
                this.raisePropertyChanged("SearchText");
            }
        }

		public int SelectedLocation
		{
			get 
			{
				// Any id outside the six known ones reports index 0.
				switch (this.locationId)
                {
                    case 181:
                        return 0;
                    case 179:
                        return 1;
                    case 173:
                        return 2;
                    case 175:
                        return 3;
                    case 177:
                        return 4;
                    case 169:
                        return 5;
					default:
						return 0;
				}
			}
			set
			{
				// Indexes outside 0 to 5 fall back to site 179, which is index 1. The data reloads
				// even when the index is unchanged.
				switch (value) 
				{
					case 0:
                        this.locationId = 181;
						break;
					case 1:
                        this.locationId = 179;
						break;
					case 2:
                        this.locationId = 173;
                        break;
                    case 3:
                        this.locationId = 175;
                        break;
                    case 4:
                        this.locationId = 177;
                        break;
                    case 5:
                        this.locationId = 169;
                        break;
					default:
                        this.locationId = 179;
						break;
				}
                this.IsBusy = true;
                this.GetLocationData(this.locationId);
                raisePropertyChanged("SelectedLocation");
			}
		}

        [Hockey]
        public async void GetLocationData(int location)
        {
            var persons = await TrackerAPI.GetPersonsInLocation(location);
            // Both sides are lowercased, so a search for "AB" matches a name containing "ab".
            if (!string.IsNullOrWhiteSpace(this.SearchText) && persons != null && persons.Count > 0)
                persons = persons.Where(i => i.personName.ToLower().Contains(this.SearchText.ToLower())).ToList();
            
            // A null response yields an empty list rather than null for the bound collection.
            if(persons!=null)
                this.Persons = new ObservableCollectionFast<PersonLocation>(persons);
            else
                this.Persons = new ObservableCollectionFast<PersonLocation>(new List<PersonLocation>());

            this.IsBusy = false;
        }

    }
	
}
