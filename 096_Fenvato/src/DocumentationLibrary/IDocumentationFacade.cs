namespace Fenvato.DocumentationLibrary
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Fenvato.DocumentationLibrary.ViewModels;
    using Fenvato.TravelData;

    /// <summary>
    /// What the documentation entries need from the program that documents a booking: resolving
    /// its own variables, asking the agent for the values of input variables, sending entries to
    /// the host, telling the agent, and ending the booking file. The caller of
    /// <see cref="EntriesManager"/> hands it in.
    /// </summary>
    public interface IDocumentationFacade
    {
        /// <summary>
        /// Resolves the remaining variables of an entry for the quoted fare; an empty answer skips
        /// the entry.
        /// </summary>
        string ResolveText(string text, AirfareQuote fare, List<AirSegment> segments);

        /// <summary>
        /// Describes one segment for an entry that lists the quoted segments.
        /// </summary>
        string GetSegmentDescription(AirSegment segment, string entry, int segmentNumber);

        /// <summary>
        /// Asks the agent for the input variables and gives the entries to send, or null.
        /// </summary>
        List<string> ResolveCommand(List<VariableViewModel> commandVariables);

        /// <summary>
        /// Ends the documentation of the booking file, committing it when <paramref name="commit"/>.
        /// </summary>
        void UpdateBookingFile(bool commit);

        /// <summary>
        /// Sends an entry to the host and returns its answer.
        /// </summary>
        ReadOnlyCollection<string> SendTerminalCommand(string command);

        /// <summary>
        /// Shows a message to the agent for <paramref name="seconds"/> seconds.
        /// </summary>
        void ShowPopup(string title, string message, int seconds);
    }
}
