namespace Fenvato.HostAccess
{
    public class Enumerations
    {
        /// <summary>
        /// GTID types used to identify the type of session to use when connecting.
        /// </summary>
        internal enum GtidType
        {
            /// <summary>
            /// Member order sets the underlying values, so inserting or reordering changes any
            /// stored or compared numbers.
            /// </summary>
            Undefined,
            Terminal,
            Printer,
            TerminalAndPrinter,
            StructuredData,
            TerminalAndStructuredData,
            PrinterAndStructuredData,
            TerminalAndPrinterAndStructuredData
        }

        /// <summary>
        /// Available hosts
        /// </summary>
        public enum GdsHost
        {
            /// <summary>
            /// Default option. Should not be used explicitly.
            /// </summary>
            Unknown,
            /// <summary>
            /// Unknown is zero, so an unset host field defaults to it.
            /// </summary>
            APOLLO,
            ELSAVAN,
            WORLDSPAN,
            SABRE,
            AMADEUS,
            ABACUS
        }

        /// <summary>
        /// Unknown is zero, so an unassigned environment reads as UNKNOWN.
        /// </summary>
        public enum GdsEnvironment
        {
            UNKNOWN,
            PROD,
            COPY,
            TEST
        }

    }
    
}
