namespace Fenvato.TravelData.Gws
{
    /// <summary>
    /// Represents an asynchronous identity information retrieval method.
    /// </summary>
    /// <param name="sender">Object that threw the event.</param>
    /// <param name="e">Event arguments.</param>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    internal delegate void GetIdentityInfoCompletedEventHandler(object sender, GetIdentityInfoCompletedEventArgs e);
}
