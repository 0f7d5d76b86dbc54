/*
 * Exposes one read-only flag that tells callers whether the implementer is ready.
 */
namespace Core.Helpers
{
    public interface IReadyNotifier
    {
        bool IsReady { get; }
    }
}
