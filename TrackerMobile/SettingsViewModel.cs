/*
 * Exposes a Person value for binding and a picker index for the configured view method. The index
 * is derived from Config.Instance.ViewMethod on every read. A write maps the index back, stores it
 * in the shared config and broadcasts "ResetViewMethod" through MessagingCenter.
 */
using Xamarin.Forms;
using Core.Models;
using Core;
using Core.Services;

namespace TrackerMobile
{
    public class SettingsViewModel : CoreViewModel
    {
        private Person _myPersonInfo;

        public SettingsViewModel()
        {
        }

		public Person MyPersonInfo
		{
			get
			{
				return _myPersonInfo;
			}
			set 
			{
                _myPersonInfo = value;
				raisePropertyChanged ("MyPersonInfo");
			}
		}

		public int SelectedViewMethod
		{
            get
            {
                // Stored methods 1 to 5 show as the same index. A stored 6, or any other stored
                // value, shows as index 0.
                switch (Config.Instance.ViewMethod)
                {
                    case 6:
                        return 0;
                    case 1:
                        return 1;
                    case 2:
                        return 2;
                    case 3:
                        return 3;
                    case 4:
                        return 4;
                    case 5:
                        return 5;
                    default:
                        return 0;
                }
            }
            // Inverse of the getter: index 0 or any out-of-range index stores 6, and 1 to 5 store
            // as-is; "ResetViewMethod" is sent only when the index differs from the one the
            // stored method shows as.
            [Hockey]
			set
			{
                // The comparison goes through the getter. With an unrecognised stored value such
                // as 7, choosing index 0 counts as no change, so 7 stays stored and no message is
                // sent.
                if (SelectedViewMethod != value)
                {
                    switch (value)
                    {
                        case 0:
                            Config.Instance.ViewMethod = 6;
                            break;
                        case 1:
                            Config.Instance.ViewMethod = 1;
                            break;
                        case 2:
                            Config.Instance.ViewMethod = 2;
                            break;
                        case 3:
                            Config.Instance.ViewMethod = 3;
                            break;
                        case 4:
                            Config.Instance.ViewMethod = 4;
                            break;
                        case 5:
                            Config.Instance.ViewMethod = 5;
                            break;
                        default:
                            Config.Instance.ViewMethod = 6;
                            break;
                    }
                    MessagingCenter.Send(this, "ResetViewMethod");
                }
			}
		}
    }
}
