/*
 * Content page with a bindable IconType that defaults to None; the property-changing callback
 * writes the incoming value back through the IconType setter, so bound and direct assignments both
 * end in SetValue.
 */
using Xamarin.Forms;

namespace Core.Views
{
    public class ExtendedContentPage : ContentPage
    {
        #region Properties

        public static BindableProperty IconTypeProperty = BindableProperty.Create<ExtendedContentPage, IconTypeEnum>(ctrl => ctrl.IconType, IconTypeEnum.None, propertyChanging: (bindable, oldValue, newValue) =>
        {
            ExtendedContentPage ctrl = (ExtendedContentPage)bindable;
            ctrl.IconType = newValue;
        });

        public IconTypeEnum IconType
        {
            get { return (IconTypeEnum)GetValue(IconTypeProperty); }
            set { SetValue(IconTypeProperty, value); }
        }

        #endregion
    }

}
