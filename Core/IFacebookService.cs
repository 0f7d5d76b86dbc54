/*
 * Shares a ShareItem asynchronously, and the returned task yields a ShareResult.
 */
using System.Threading.Tasks;

namespace Core
{
    public interface IFacebookService
    {
        Task<ShareResult> Share(ShareItem shareItem);
    }
}
