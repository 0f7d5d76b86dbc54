// Stand-in for XLabs.Forms (its MVVM part and ImageOrientation), which no registry serves for
// this build: view models with change notification, and pages created and wired by view model.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace XLabs.Forms.Mvvm
{
    public class ViewModel : INotifyPropertyChanged
    {
        bool isBusy;

        public event PropertyChangedEventHandler PropertyChanged;

        public ViewModelNavigation Navigation { get; set; }

        public bool IsBusy
        {
            get { return isBusy; }
            set { SetProperty(ref isBusy, value); }
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
            return true;
        }
    }

    public static class ViewFactory
    {
        static readonly Dictionary<Type, Type> pages = new Dictionary<Type, Type>();

        public static void Register<TView, TViewModel>() where TView : Page where TViewModel : ViewModel
        {
            pages[typeof(TViewModel)] = typeof(TView);
        }

        public static TPage CreatePage<TViewModel, TPage>(Action<TViewModel, TPage> initialiser = null)
            where TViewModel : ViewModel where TPage : Page
        {
            var viewModel = Activator.CreateInstance<TViewModel>();
            var page = (TPage)Activator.CreateInstance(pages[typeof(TViewModel)]);
            page.BindingContext = viewModel;
            viewModel.Navigation = new ViewModelNavigation(page.Navigation);
            initialiser?.Invoke(viewModel, page);
            return page;
        }
    }

    /// <summary>
    /// A view model's navigation: pushes the page registered for another view model.
    /// </summary>
    public class ViewModelNavigation
    {
        readonly INavigation navigation;

        public ViewModelNavigation(INavigation navigation)
        {
            this.navigation = navigation;
        }

        public Task PushAsync<TViewModel>(Action<TViewModel, Page> initialiser = null, bool animated = true)
            where TViewModel : ViewModel
        {
            return navigation.PushAsync(ViewFactory.CreatePage(initialiser), animated);
        }
    }
}

namespace XLabs.Enums
{
    public enum ImageOrientation
    {
        ImageToLeft
    }
}
