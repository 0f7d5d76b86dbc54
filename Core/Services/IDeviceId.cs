/*
 * Returns a string id that identifies the device.
 */
namespace Core.Services
{
    public interface IDeviceId
    {
        string GetUniqueDeviceId();
    }
}
