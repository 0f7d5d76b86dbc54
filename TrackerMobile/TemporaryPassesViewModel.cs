/*
 * Lists people with temporary passes and opens a pass-setting page for the one picked. Init loads
 * the list from the service once, filters it by SearchText and publishes it sorted by name.
 * Choosing a person through SelectedPerson pushes a SetPassViewModel page initialized with that
 * person, then clears the selection.
 */
using System;
using Core.Models;
using System.Collections.Generic;
using Core;
using System.Linq;
using Xamarin.Forms;
using Core.Services;

namespace TrackerMobile
{
    public class TemporaryPassesViewModel : CoreViewModel
    {
        private ObservableCollectionFast<PersonWithPass> _persons;
        private string _searchText;
        private PersonWithPass _selectedPerson;

        public TemporaryPassesViewModel()
        {
        }

        public ObservableCollectionFast<PersonWithPass> Persons
        {
            get { return _persons; }
            set
            {
                // Re-sorted by name on every assignment, so the order the service returns does not
                // matter.
                _persons = new ObservableCollectionFast<PersonWithPass>(value.OrderBy(p => p.name));
                raisePropertyChanged("Persons");
            }
        }

        public string SearchText
        {
            get { return _searchText; }
            set
            {
                _searchText = value;
                raisePropertyChanged("SearchText");
            }
        }

        public PersonWithPass SelectedPerson
        {
            get { return _selectedPerson; }
            set
            {
                this._selectedPerson = value;

                if (this._selectedPerson != null)
                {
                    IsBusy = true;
                    try
                    {
                        // Navigation happens only when AcquireTapLock returns true, and
                        // ReleaseTapLock runs in finally whatever the outcome.
                        if (this.AcquireTapLock())
                        {
                            Navigation.PushAsync<SetPassViewModel>((vm, page) =>
                            {
                                vm.Init(_selectedPerson); 
                            });
                        }
                    }
                    finally
                    {
                        this.ReleaseTapLock();
                    }
                    // The selection is cleared before the change is raised, so bound lists show
                    // nothing selected and the same person can be tapped again.
                    _selectedPerson = null;
                }
                this.raisePropertyChanged("SelectedPerson");
            }
        }


        public void Init()
        {
            GetTemporaryPassesData();
        }

        [Hockey]
        public async void GetTemporaryPassesData()
        {
            //Получение содержимого из сервиса
            List<PersonWithPass> listPersons = await TrackerAPI.GetPersonsWithPassData();

            // Filtering is a case-insensitive substring match on name and is skipped for a null or
            // empty result. A null result also leaves the previous list in place.
            if (!string.IsNullOrWhiteSpace(SearchText) && listPersons != null && listPersons.Count > 0)
            {
                listPersons = listPersons.Where(i => i.name.ToLower().Contains(SearchText.ToLower())).ToList();
            }

            if (listPersons != null)
            {
                Persons = new ObservableCollectionFast<PersonWithPass>(listPersons);
            }

            IsBusy = false;
        }
    }
}
