/*
 * Single Logout operation.
 */
namespace Core.Services
{
    public interface IBranchService
    {
        void Logout();
    }
}
