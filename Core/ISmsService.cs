/*
 * Single Send method that takes the number as a string.
 */
namespace Core
{
    public interface ISmsService
    {
        void Send(string number);
    }
}
