namespace Core
{
    public interface ITapLock
    {
        /// <summary>
        /// TapLockVars is a struct, so the getter returns a copy. Assign a whole new value to
        /// change Locked.
        /// </summary>
        TapLockVars TapLockVars { get; set; }
    }

    public struct TapLockVars
    {
        public bool Locked;
    }
}
