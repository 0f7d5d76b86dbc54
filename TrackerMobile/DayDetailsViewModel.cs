/*
 * Loads one person's data for a chosen day and exposes it for binding as the person record, that
 * day's events and a formatted title date. Init passes the incoming person to FillPersonData. That
 * method fetches the month record first, then uses its personId, year and month with the incoming
 * day to fetch the day's details. Each property setter raises a change notification so bound views
 * refresh.
 */
using System;
using Core;
using Core.Models;

namespace TrackerMobile
{
    public class DayDetailsViewModel : CoreViewModel
    {
        #region Fields

        Person _myPersonInfo;
        ObservableCollectionFast<DayEvent> _dayEvents;
        string _date;
        #endregion Fields

        #region Constructor

        public DayDetailsViewModel() : base()
        {
        }

        #endregion Constructor

        #region Properties

        public Person MyPersonInfo
        {
            get { return _myPersonInfo; }
            set
            {
                _myPersonInfo = value;
                raisePropertyChanged("MyPersonInfo");
            }
        }

        public ObservableCollectionFast<DayEvent> DayEvents
        {
            get { return _dayEvents; }
            set
            {
                _dayEvents = value;
                raisePropertyChanged("DayEvents");
            }
        }

        public string TitleDate
        {
            get { return _date; }
            set
            {
                _date = value;
                raisePropertyChanged("TitleDate");
            }
        }
        #endregion Properties

        public override void Init(Person person)
        {
            FillPersonData(person);
        }

        [Hockey]
        public async override void FillPersonData(Person person)
        {
            // The incoming person supplies only the lookup keys. The fetched record replaces
            // MyPersonInfo and may be null, which skips all of the loading below.
            MyPersonInfo = await TrackerAPI.GetPersonData(person.year, person.month, person.personId);
            if (MyPersonInfo != null)
            {
                PersonDetails model = await TrackerAPI.GetPersonDetails((int)MyPersonInfo.personId, MyPersonInfo.year, MyPersonInfo.month, person.day);

                if (model != null)
                {
                    // When no details come back, DayEvents keeps its previous value, and the title
                    // is still set below.
                    DayEvents = model.events;
                }
                // Year and month come from the fetched record, while the day comes from the
                // incoming person, because the month fetch was not given a day.
                var dt = new DateTime(MyPersonInfo.year, MyPersonInfo.month, person.day);
                TitleDate = DateTimeHelper.GetFullDateName(dt);
            }
            // Cleared on both the found and the not-found paths, after both awaits have completed.
            IsBusy = false;
        }
    }
}
