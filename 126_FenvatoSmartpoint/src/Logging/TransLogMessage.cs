/*
 * Holds the nine text fields of one trans-log record. Logger fills it in and passes it as the data
 * object to TraceSource.TraceData. Every property is a plain string read and write with no checks,
 * so any field that is not set stays null.
 */
#region Using Directives

using System;

#endregion

namespace Fenvato.Smartpoint.Logging
{
    /// <summary>
    /// This Class holds the fields which are required for trans logs.
    /// </summary>
    public class TransLogMessage
    {
        // Tracelevel
        private string _logLevel;
        // Classification
        private string _classification;
        // Tracking Id
        private string _trackingId;
        // Event Timestamp
        private string _eventTimeStamp;
        // ServiceId
        private string _serviceId;
        // Component
        private string _component;
        // Action
        private string _action;
        // LogMessage
        private string _logMessage;
        // token
        private string _token;

        /// <summary>
        /// Fields are filled through object initializers after construction.
        /// </summary>
        public TransLogMessage()
        { 
        
        }

        /// <summary>
        /// Both shown Logger calls set this to "Information".
        /// </summary>
        public string LogLevel
        {
            set
            {
                _logLevel = value;
            }
            get
            {
                return _logLevel;
            }
        }

        /// <summary>
        /// Logger uses "Operation" for fare records and "Software-Exception" for exceptions.
        /// </summary>
        public string Classification
        {
            set
            {
                _classification = value;
            }
            get
            {
                return _classification;
            }
        }

        /// <summary>
        /// Logger sets this to an empty string for exception records.
        /// </summary>
        public string TrackingId
        {
            set
            {
                _trackingId = value;
            }
            get
            {
                return _trackingId;
            }
        }

        /// <summary>
        /// Held as preformatted UTC text, not as a DateTime, so listeners get exactly the string
        /// Logger built.
        /// </summary>
        public string EventTimeStamp
        {
            set
            {
                _eventTimeStamp = value;
            }
            get
            {
                return _eventTimeStamp;
            }
        }

        /// <summary>
        /// Logger always sets "Fenvato.Smartpoint".
        /// </summary>
        public string ServiceId
        {
            set
            {
                _serviceId = value;
            }
            get
            {
                return _serviceId;
            }
        }

        public string Component
        {
            set
            {
                _component = value;
            }
            get
            {
                return _component;
            }
        }

        public string Action
        {
            set
            {
                _action = value;
            }
            get
            {
                return _action;
            }
        }

        /// <summary>
        /// May span several lines, since Logger joins entries with "\n".
        /// </summary>
        public string LogMessage
        {
            set
            {
                _logMessage = value;
            }
            get
            {
                return _logMessage;
            }
        }

        /// <summary>
        /// Only LogROIMessage sets this. Exception records leave it null.
        /// </summary>
        public string Token
        {
            set
            {
                _token = value;
            }
            get
            {
                return _token;
            }
        }
    }
}
