// Stand-in for Acr.UserDialogs, which no registry serves for this build: with no screen, a toast
// or loading text is written to standard output.
using System;

namespace Acr.UserDialogs
{
    public class UserDialogs
    {
        public static UserDialogs Instance { get; private set; } = new UserDialogs();

        public static void Init(Android.App.Activity activity)
        {
            Instance = new UserDialogs();
        }

        public void Toast(string text)
        {
            Console.WriteLine("toast: " + text);
        }

        public void ShowLoading(string title)
        {
            Console.WriteLine("loading: " + title);
        }

        public void HideLoading()
        {
            Console.WriteLine("loading hidden");
        }
    }
}
