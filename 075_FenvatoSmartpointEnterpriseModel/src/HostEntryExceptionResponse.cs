using System;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Modal class to hold entry/exception responses
    /// </summary>
    [Serializable]
    [DataContract]
    public class HostEntryExceptionResponse : BaseEntityAggregate
    {
        /// <summary>
        /// Format of the exception beginning
        /// </summary>
        [DataMember(Name = "ExceptionResponseFormat")]
        public string ExceptionResponseFormat { get; set; }

        /// <summary>
        /// Required length of the first string in the message.
        /// </summary>
        [DataMember(Name = "MinimumStringLength")]
        public int? MinimumStringLength { get; set; }
    }
}
