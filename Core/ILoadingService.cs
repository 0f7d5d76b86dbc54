/*
 * Shows a loading indicator with a message, which has a default text, and hides it again.
 */
namespace Core
{
    public interface ILoadingService
    {
        void Show(string message = "Загрузка...");
        void Hide();
    }
}
