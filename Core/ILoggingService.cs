/*
 * Records an exception through a single Error method.
 */
using System;

namespace Core
{
    public interface ILoggingService
    {
        void Error(Exception ex);
    }
}
