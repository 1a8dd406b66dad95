using System;
using Fenvato.Smartpoint.Plugins.ServiceSegments.Enumerations;
using Fenvato.Smartpoint.Plugins.ServiceSegments.Properties;

namespace Fenvato.Smartpoint.Plugins.ServiceSegments.Model
{
    /// <summary>
    /// Service segment Status Model
    /// </summary>
    public class ServiceSegmentSellStatusModel
    {
        /// <summary>
        /// Pairs a sell outcome with the text shown to the agent; the controller picks success,
        /// error or warning styling from the status.
        /// </summary>
        internal ServiceSegmentSellStatusModel(ServiceSegmentStatus status, string message)
        {
            Status = status;
            Message = message;
        }

        /// <value>
        /// Gets or sets the status.
        /// </value>
        internal ServiceSegmentStatus Status
        {
            get;
            set;
        }

        /// <value>
        /// Gets or sets the message.
        /// </value>
        internal String Message
        {
            get;
            set;
        }
    }
}
