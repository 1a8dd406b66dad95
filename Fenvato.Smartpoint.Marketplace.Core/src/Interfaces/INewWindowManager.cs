namespace Fenvato.Smartpoint.Marketplace.Core.Interfaces
{
    /// <summary>
    /// Lets a browser host decide whether a page may open a new window: EvaluateNewWindow returns
    /// S_OK (0) to allow it and an error HRESULT to refuse it.
    /// </summary>
    public interface INewWindowManager
    {
        int EvaluateNewWindow(string pszUrl, string pszName, string pszUrlContext, string pszFeatures, bool fReplace, int dwFlags);
    }
}
