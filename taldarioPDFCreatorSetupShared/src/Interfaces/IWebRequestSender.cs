/*
 * Declares sending one request to a URL with proxy info.
 */
using taldario.PDFCreator.Setup.Shared.Helper;

namespace taldario.PDFCreator.Setup.Shared.Interfaces
{
    public interface IWebRequestSender
    {
        WebRequestResult SendRequest(string url, ProxyInfo proxy);
    }
}
