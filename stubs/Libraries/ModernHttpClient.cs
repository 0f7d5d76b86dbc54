// Stand-in for ModernHttpClient, which no registry serves for this build: the platform's own
// HTTP handler.
using System.Net.Http;

namespace ModernHttpClient
{
    public class NativeMessageHandler : HttpClientHandler
    {
    }
}
