/*
 * Table view that can carry a header view and a footer view. Assigning either one makes the table
 * view that view's parent through the shared change handler. Each size allocation lays both views
 * out at full width and at the height each view asks for, from the table's top-left corner.
 */
namespace Core.Views {
    using Xamarin.Forms;

    public class ExtendedTableView : TableView {
        public static readonly BindableProperty HeaderProperty = BindableProperty.Create<ExtendedTableView, View>(p => p.Header, default(View), BindingMode.OneWay, null, HandlePropertyChanged);

        public static readonly BindableProperty FooterProperty = BindableProperty.Create<ExtendedTableView, View>(p => p.Footer, default(View), BindingMode.OneWay, null, HandlePropertyChanged);

        public View Header {
            get { return (View)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public View Footer {
            get {
                return (View)GetValue(FooterProperty);
            }
            set {
                SetValue(FooterProperty, value);
            }
        }

        /// <summary>
        /// Both properties share this handler; when either is cleared to null, the parenting step
        /// is skipped.
        /// </summary>
        public static void HandlePropertyChanged(BindableObject bindable, object oldValue, object newValue) {
            ExtendedTableView tableView = (ExtendedTableView)bindable;
            if (newValue != null)
            {
                View view = (View)newValue;
                view.Parent = tableView;
            }
        }

        protected override void OnSizeAllocated(double width, double height) {
            base.OnSizeAllocated(width, height);

            // Each view is measured against the full allocated size; for example, with a 320 by
            // 480 allocation, a header asking for a height of 44 gets the rectangle 0,0,320,44,
            // and the footer is placed at the same origin.
            if (Header != null) {
                SizeRequest headerRequest = Header.GetSizeRequest(width, height);
                Header.Layout(new Rectangle(0, 0, width, headerRequest.Request.Height));
            }

            if (Footer != null) {
                SizeRequest footerRequest = Footer.GetSizeRequest(width, height);
                Footer.Layout(new Rectangle(0, 0, width, footerRequest.Request.Height));
            }
        }
    }
}
