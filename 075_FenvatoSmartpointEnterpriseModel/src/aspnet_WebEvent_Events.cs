/*
 * Maps a stored web event record: its id, UTC and local times, type, sequence and occurrence
 * counters, codes, message, application and machine details, request URL, exception type and full
 * details.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    public class aspnet_WebEvent_Events
    {
        /// <summary>
        /// EventId alone is the key, at most 32 characters long.
        /// </summary>
        [DataMember]
        [Key]
        [StringLength(32)]
        public string EventId { get; set; }

        [DataMember]
        public System.DateTime EventTimeUtc { get; set; }

        [DataMember]
        public System.DateTime EventTime { get; set; }

        /// <summary>
        /// EventType and MachineName are the only required text fields, and each allows up to 256
        /// characters.
        /// </summary>
        [DataMember]
        [Required]
        [StringLength(256)]
        public string EventType { get; set; }

        [DataMember]
        public decimal EventSequence { get; set; }

        [DataMember]
        public decimal EventOccurrence { get; set; }

        [DataMember]
        public int EventCode { get; set; }

        [DataMember]
        public int EventDetailCode { get; set; }

        [DataMember]
        [StringLength(1024)]
        public string Message { get; set; }

        [DataMember]
        [StringLength(256)]
        public string ApplicationPath { get; set; }

        [DataMember]
        [StringLength(256)]
        public string ApplicationVirtualPath { get; set; }

        [DataMember]
        [Required]
        [StringLength(256)]
        public string MachineName { get; set; }

        [DataMember]
        [StringLength(1024)]
        public string RequestUrl { get; set; }

        [DataMember]
        [StringLength(256)]
        public string ExceptionType { get; set; }

        /// <summary>
        /// Details has no length limit and maps to an ntext column instead of the default string
        /// column type.
        /// </summary>
        [DataMember]
        [Column(TypeName = "ntext")]
        public string Details { get; set; }
    }
}
