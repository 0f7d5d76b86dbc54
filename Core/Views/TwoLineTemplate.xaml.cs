/*
 * View cell loaded from XAML that inspects its binding context's type on each BindingContext
 * change and always hands the notification on to the base cell.
 */
using Xamarin.Forms;

namespace Core.Views
{
    public partial class TwoLineTemplate : ViewCell
    {
        public TwoLineTemplate()
        {
            InitializeComponent();
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            if (propertyName == "BindingContext" && BindingContext != null)
            {
                var type = BindingContext.GetType();
                if(type.Namespace == "Core.Models")
                {

                }
            }
            // Lets the base cell react to every property change, the context change included.
            base.OnPropertyChanged(propertyName);
        }

        class TwoLine
        {
            public string LeftTop { get; set; }
            public string LeftBottom { get; set; }
            public string Right { get; set; }
        }
    }
}
