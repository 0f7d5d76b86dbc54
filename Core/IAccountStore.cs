/*
 * Contract for getting, saving and deleting typed records, each addressed by a key together with a
 * service id.
 */
namespace Core
{
    public interface IAccountStore
    {
        T Get<T>(string key, string serviceId);

        void Save<T>(string key, T account, string serviceId);

        void Delete(string key, string serviceId);
    }
}
