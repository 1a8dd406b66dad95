using System;

namespace Fenvato.TravelData.Factory.Garrino
{
    /// <summary>
    /// Handles asynchronous responses.
    /// </summary>
    /// <param name="sender">The object that is raising the event.</param>
    /// <param name="e">The event arguments.</param>
    public delegate void ResponseHandler(Object sender, ResponseEventArgs e);
}
