/*
 * Single method asking the implementer to refresh its native UI components.
 */
namespace Core
{
    public interface INativeUIHelper
    {
        void UpdateNativeUIComponents();
    }
}
