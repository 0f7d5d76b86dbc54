/*
 * Decodes HTML-encoded text into a plain string.
 */
namespace Core.Services
{
    public interface IHttpService
    {
        string HtmlDecode(string html);
    }
}
