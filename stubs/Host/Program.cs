// The example that does Android's part and no more: start the app, keep its main thread running.
using System.Threading;

namespace Host
{
    public static class Program
    {
        public static void Main()
        {
            Device.Start();
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
