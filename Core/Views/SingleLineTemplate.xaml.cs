/*
 * A list cell that, when its BindingContext becomes a PersonName, Day or DayEvent from
 * Core.Models, replaces it with a private SingleLine holding Left and Right strings. The three
 * model types thus share one cell. Context objects of any other type are left as they are.
 */
using System;
using Xamarin.Forms;
using Core.Models;
using Core.Helpers;
using System.Globalization;
namespace Core.Views
{
    public partial class SingleLineTemplate : ViewCell
    {
        public SingleLineTemplate()
        {
            InitializeComponent();
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            // Reassigning BindingContext below re-enters this override with the SingleLine; that
            // nested type's namespace is Core.Views, so the second pass changes nothing and the
            // recursion stops.
            if (propertyName == "BindingContext")
            {
                var modelType = this.BindingContext?.GetType();
                if (modelType != null && modelType.Namespace == "Core.Models")
                {
                    switch (modelType.Name)
                    {
                        case "PersonName":
                            {
                                var model = (PersonName)this.BindingContext;
                                this.BindingContext = new SingleLine { Left = model.name, Right = string.Empty };
                                break;
                            }
                        case "Day":
                            {
                                var model = (Day)this.BindingContext;
                                var date = model.workDate;
                                // Month names always come from ru-RU, whatever the device culture,
                                // and a new CultureInfo is built on each bind.
                                var russianCulture = new CultureInfo("ru-RU");
                                this.BindingContext = new SingleLine { Left = date.ToString("d MMMM", russianCulture), Right = model.summaryResult };
                                break;
                            }
                        case "DayEvent":
                            {
                                var model = (DayEvent)this.BindingContext;

                                // Right gets the raw dateEvent text, not the formatted eventTime.
                                this.BindingContext = new SingleLine { Left = model.actionName, Right = model.dateEvent };
                                break;
                            }
                    }
                }
            }
            // For swapped models this runs after the nested call has already run it, so base
            // handling happens twice, both times with the SingleLine in place.
            base.OnPropertyChanged(propertyName);
        }


        class SingleLine
        {
            public string Left { get; set; }
            public string Right { get; set; }
        }
    }

}
