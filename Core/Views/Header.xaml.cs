/*
 * Code-behind for a content view whose layout is loaded from XAML.
 */
using Xamarin.Forms;

namespace Core.Views
{
    public partial class Header : ContentView
    {
        public Header()
        {
            InitializeComponent();
        }
    }

}
