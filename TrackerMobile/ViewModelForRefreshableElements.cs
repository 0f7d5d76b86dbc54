/*
 * Base view model for pull-to-refresh: subclasses set RefreshAction, and OnRefresh runs it while
 * IsViewRefreshing is true.
 */
using System;
using Xamarin.Forms;
namespace TrackerMobile
{
    public class ViewModelForRefreshableElements : Core.CoreViewModel
    {
        protected Command onRefresh;
		protected bool isViewRefreshing = false;
        protected Action RefreshAction { get; set; }

        public Command OnRefresh
        {
            get
            {
                // The command is created once and cached. The flag is cleared as soon as
                // RefreshAction returns, so any work it starts asynchronously may still be
                // running.
                return this.onRefresh ?? (this.onRefresh = new Command(() => {
                    this.IsViewRefreshing = true;
                    if (this.RefreshAction != null)
                        this.RefreshAction();
                    this.IsViewRefreshing = false;
                }));
            }
        }

        public bool IsViewRefreshing
        {
            get { return this.isViewRefreshing; }
            set
            {
                this.isViewRefreshing = value;
                raisePropertyChanged("IsViewRefreshing");
            }
        }

    }
}
