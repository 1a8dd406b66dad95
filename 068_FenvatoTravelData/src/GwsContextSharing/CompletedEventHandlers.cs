using System.ComponentModel;

namespace Fenvato.TravelData.GwsContextSharing
{
    /// <summary>
    /// Represents an asynchronous session start method.
    /// </summary>
    /// <param name="sender">Object that threw the event.</param>
    /// <param name="e">Event arguments.</param>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void BeginSessionCompletedEventHandler(object sender, BeginSessionCompletedEventArgs e);

    /// <summary>
    /// Represents an asynchronous session end method.
    /// </summary>
    /// <param name="sender">Object that threw the event.</param>
    /// <param name="e">Event arguments.</param>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void EndSessionCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    /// <summary>
    /// Represents an asynchronous identity information retrieval method.
    /// </summary>
    /// <param name="sender">Object that threw the event.</param>
    /// <param name="e">Event arguments.</param>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetIdentityInfoCompletedEventHandler(object sender, GetIdentityInfoCompletedEventArgs e);

    /// <summary>
    /// Represents an asynchronous multiple request submission method.
    /// </summary>
    /// <param name="sender">Object that threw the event.</param>
    /// <param name="e">Event arguments.</param>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void MultiSubmitXmlCompletedEventHandler(object sender, MultiSubmitXmlCompletedEventArgs e);

    /// <summary>
    /// Represents an asynchronous cruise transaction submission method.
    /// </summary>
    /// <param name="sender">Object that threw the event.</param>
    /// <param name="e">Event arguments.</param>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void SubmitCruiseTransactionCompletedEventHandler(object sender, SubmitCruiseTransactionCompletedEventArgs e);

    /// <summary>
    /// Represents an asynchronous terminal submission method.
    /// </summary>
    /// <param name="sender">Object that threw the event.</param>
    /// <param name="e">Event arguments.</param>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void SubmitTerminalTransactionCompletedEventHandler(object sender, SubmitTerminalTransactionCompletedEventArgs e);

    /// <summary>
    /// Represents an asynchronous method that submits xml.
    /// </summary>
    /// <param name="sender">Object that threw the event.</param>
    /// <param name="e">Event arguments.</param>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void SubmitXmlCompletedEventHandler(object sender, SubmitXmlCompletedEventArgs e);

    /// <summary>
    /// Represents an asynchronous XML submission method.
    /// </summary>
    /// <param name="sender">Object that threw the event.</param>
    /// <param name="e">Event arguments.</param>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void SubmitXmlOnSessionCompletedEventHandler(object sender, SubmitXmlOnSessionCompletedEventArgs e);
}
