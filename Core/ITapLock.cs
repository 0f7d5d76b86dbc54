/*
 * Guards against overlapping tap handling: an implementer holds a TapLockVars value, and the
 * extension methods read and replace it. AcquireTapLock returns false while Locked is set and
 * otherwise sets it, and ReleaseTapLock clears it, so each successful acquire needs a matching
 * release.
 */
namespace Core
{
    public interface ITapLock
    {
        TapLockVars TapLockVars { get; set; }
    }

    /// <summary>
    /// This is a struct, so the property returns a copy, and the extensions assign a whole new
    /// value instead of changing Locked in place.
    /// </summary>
    public struct TapLockVars
    {
        public bool Locked;
    }
}

namespace Core
{
    public static class TapLockExtensions
    {
        /// <summary>
        /// False while a tap is being handled; otherwise takes the lock.
        /// </summary>
        public static bool AcquireTapLock(this ITapLock tapLock)
        {
            if (tapLock.TapLockVars.Locked)
                return false;
            tapLock.TapLockVars = new TapLockVars { Locked = true };
            return true;
        }

        public static void ReleaseTapLock(this ITapLock tapLock)
        {
            tapLock.TapLockVars = new TapLockVars { Locked = false };
        }
    }
}
