namespace Fenvato.Smartpoint.Properties
{
    /// <summary>
    /// The host entries the PNR sections send (in Apollo format; translated to the terminal's
    /// host when sent) and the markers of their responses.
    /// </summary>
    public static class CompileTimeSettings
    {
        public const string CommandEntryRetrievePNR = "*R";
        public const string CommandEntryAdditionalItinerary = "*IA";
        public const string CommandEntryAdditonalServices = "*SI";
        public const string CommandEntryCustomerId = "*CI";
        public const string CommandEntryDocumentInstruction = "*DI";
        public const string CommandEntryEmdList = "*EMDL";
        public const string CommandEntryLeisureShopper = "*LS";
        public const string CommandEntryMDR = "MDR";
        public const string CommandEntryMiscellaneousCharges = "*MCO";
        public const string CommandEntryNotePadRemarks = "*NP";
        public const string CommandEntryReceivedField = "*RF";
        public const string CommandEntrySeatData = "*SD";
        public const string CommandEntryServiceSpecialRequirements = "*SSR";
        public const string CommandEntryTINRemarks = "*TI";
        public const string CommandEntryVendorConfirmation = "*VL";

        /// <summary>
        /// Plug-in command that gives the links of the EMD list.
        /// </summary>
        public const string EmdListLink = "GetEmdListLink";

        /// <summary>
        /// Result key under which a plug-in answers its UI element.
        /// </summary>
        public const string UiElementString = "Span";

        /// <summary>
        /// Response line that marks more lines to come.
        /// </summary>
        public const string LineWrap = ")>";

        public const string GenericTerm = "MD";

        public const string SOM = ">";
    }
}
