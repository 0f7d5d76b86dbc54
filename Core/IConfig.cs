/*
 * Exposes two base address strings as read-only configuration values.
 */
namespace Core
{
    public interface IConfig
    {
        string BaseUrl { get; }
        string BaseUrlBase { get; }
    }
}
