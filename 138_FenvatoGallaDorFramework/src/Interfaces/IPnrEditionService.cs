using System;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.TravelData;
using Fenvato.GallaDor.Framework.PnrServices;

namespace Fenvato.GallaDor.Framework.Interfaces
{

    /// <summary>
    /// What <c>Fenvato.GallaDor.Framework.PnrServices.PnrEditionService</c> offers its users (the services are resolved from the GallaDor container).
    /// </summary>
    public interface IPnrEditionService
    {
        string GetRemoveRemarksCommand(string hostCommand, BookingFile bookingFile);

        /// <summary>Returns the command that applies the edit. For entry types that have no in-place change command, it sends the delete right away and returns the new entry, which the caller is expected to send next.</summary>
        string GetEditCommand(string oldCommand, string newCommand, BookingFile booking, int lineNumber = 0);
    }
}
