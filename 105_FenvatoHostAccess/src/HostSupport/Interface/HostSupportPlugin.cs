using System;
using System.Linq;

namespace Fenvato.HostAccess.HostSupport.Interface
{
    /// <summary>
    /// Marks a class as being the entry point for a HostSupport plugin component
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class HostSupportPluginAttribute : Attribute
    {
    }

    /// <summary>
    /// Event arguments for hostResponseing event
    /// If inheriting from HostSupportInterface and re-fired the event, 
    ///     cast 'e' to this type
    /// </summary>
    internal class DataEventArgs : EventArgs
    {
        /// <summary>
        /// All fields are readonly and set only in the constructor, so a handler that re-fires the
        /// event passes on exactly the values the raiser supplied.
        /// </summary>
        private readonly string hostresponse;
        private readonly string destinationwindow;
        private readonly bool clearscreenfirst;
        private readonly bool passwordmode;
        private readonly int startline;
        private readonly LineWriteMode lineappendmode;
        private readonly bool showusmlight;
        private readonly bool programmatic;
        private readonly byte[] programmaticresponseData;
        private readonly bool finalprogrammaticresponse;

        /// <summary>
        /// Event arguments
        /// </summary>
        /// <param name="HostResponse">The command response</param>
        /// <param name="ClearScreenFirst">Whether to clear all screen text for this window</param>
        /// <param name="PasswordMode">Password mode setting</param>
        /// <param name="StartLine">The line at which to write the response </param>
        /// <param name="LineAppendMode">Whether to replace, see CommandInterface.LineWriteMode</param>
        /// <param name="ShowUSMLight">Whether to flash the USM Light</param>
        /// <param name="DestinationWindow">The destination window to write the data to, see DestinationWindowName</param>
        /// <param name="Programmatic">True if data to be passed to Programmatic Session</param>
        /// <param name="ProgrammaticResponseData">Data to be passed to calling session</param>
        /// <param name="FinalProgrammaticResponse">True if this is the final programmatic response</param>
        public DataEventArgs(string HostResponse, bool ClearScreenFirst, bool PasswordMode, int StartLine, LineWriteMode LineAppendMode, bool ShowUSMLight,
            string DestinationWindow, bool Programmatic, byte[] ProgrammaticResponseData, bool FinalProgrammaticResponse)
        {
            // Arguments are stored without validation. Null strings and a null
            // ProgrammaticResponseData are kept as null, and StartLine is not range-checked.
            this.hostresponse = HostResponse;
            this.destinationwindow = DestinationWindow;
            this.clearscreenfirst = ClearScreenFirst;
            this.passwordmode = PasswordMode;
            this.startline = StartLine;
            this.lineappendmode = LineAppendMode;
            this.showusmlight = ShowUSMLight;
            this.programmatic = Programmatic;
            // The array reference is kept, not copied. Changes the raiser makes to the array after
            // construction are therefore visible to every handler. The communications
            // DataEventArgs copies its buffer instead.
            this.programmaticresponseData = ProgrammaticResponseData;
            this.finalprogrammaticresponse = FinalProgrammaticResponse;
        }

        /// <summary>
        /// The text of the response from the CT host application
        /// </summary>
        public string HostResponse
        {
            get
            {
                return this.hostresponse;
            }
        }

        /// <summary>
        /// The window in which the response was detected
        /// </summary>
        public string DestinationWindow
        {
            get
            {
                return this.destinationwindow;
            }
        }

        /// <summary>
        /// Indicates whether or not to clear any and all previous text
        /// currently displayed on the screen before displaying the response
        /// </summary>
        public bool ClearScreenFirst
        {
            get
            {
                return this.clearscreenfirst;
            }
        }

        /// <summary>
        /// Indicates whether or not to mask the response with asterisks
        /// </summary>
        public bool PasswordMode
        {
            get
            {
                return this.passwordmode;
            }
        }

        /// <summary>
        /// Indicates which row the CT host response is to start writing on
        /// </summary>
        public int StartLine
        {
            get
            {
                return this.startline;
            }
        }

        /// <summary>
        /// Indicates whether the response should displayed on the row marked by StartLine or if
        /// appending (or pre-pending) should take place
        /// </summary>
        public LineWriteMode LineAppendMode
        {
            get
            {
                return this.lineappendmode;
            }
        }

        /// <summary>
        /// Indicates whether the response should cause the USM light to flash
        /// </summary>
        public bool ShowUSMLight
        {
            get
            {
                return this.showusmlight;
            }
        }

        /// <summary>
        /// Indicates if this data is being sent to a programmatic session
        /// </summary>
        public bool Programmatic
        {
            get
            {
                return this.programmatic;
            }
        }

        /// <summary>
        /// Returns the data to be sent back to the calling programmatic session
        /// </summary>
        public byte[] ProgrammaticResponseData
        {
            get
            {
                // Returns the stored array itself, so a handler that writes into it changes what
                // later handlers and the raiser see.
                return this.programmaticresponseData;
            }
        }

        /// <summary>
        /// Indicates if this is the final programmatic response
        /// </summary>
        public bool FinalProgrammaticResponse
        {
            get
            {
                return this.finalprogrammaticresponse;
            }
        }
    }

    /// <summary>
    /// EventArgs to carry the connection error message(s)
    /// </summary>
    internal class ConnectErrorEventArgs : EventArgs
    {
        /// <summary>
        /// The error is stored exactly as given and cannot be replaced once the event is raised.
        /// </summary>
        private readonly ConnectErrorResult error;

        /// <param name="Error">The error</param>
        public ConnectErrorEventArgs(ConnectErrorResult Error)
        {
            this.error = Error;
        }

        public ConnectErrorResult Error
        {
            get
            {
                return this.error;
            }
        }
    }
}
