/*
 * Starts push registration and raises RegisterSucceeded, which carries PushRegisteredEventArgs.
 */
using System;

namespace Core
{
    public interface IPushService
    {
        void RegisterForPush();

        event EventHandler<PushRegisteredEventArgs> RegisterSucceeded;
    }
}
