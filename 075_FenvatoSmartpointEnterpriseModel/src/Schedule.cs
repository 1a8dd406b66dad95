/*
 * Describes when something runs: a start and an optional end, several repeat modes with their
 * frequencies and day choices, and the time of the last run.
 */
using System;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using Fenvato.Smartpoint.Enterprise.Utilities;
using Fenvato.Smartpoint.Enterprise.Utilities.Enums;
using System.ComponentModel.DataAnnotations;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]
    public class Schedule : BaseEntityAggregate
    {
        #region Properties
        [DataMember]
        public string Name { get; set; }
        /// <summary>
        /// Every flag here is bool?, so null is a third state apart from true and false. Code that
        /// reads these flags has to decide how to treat null.
        /// </summary>
        [DataMember]
        public bool? Enabled { get; set; }
        [DataMember]
        public DateTime? StartDateTime { get; set; }
        [DataMember]
        public bool? UseEndDate { get; set; }
        /// <summary>
        /// Nullable. UseEndDate and EndDateTime are separate members, and this class does not tie
        /// them together.
        /// </summary>
        [DataMember]
        public DateTime? EndDateTime { get; set; }
        [DataMember]
        public bool? OneTime { get; set; }
        [DataMember]
        public bool? Daily { get; set; }
        [DataMember]
        public int? DayFrequency { get; set; }
        [DataMember]
        public bool? Weekly { get; set; }
        [DataMember]
        public int? WeekFrequency { get; set; }
        /// <summary>
        /// A plain string; this class does not fix its format.
        /// </summary>
        [DataMember]
        public string WeekDays { get; set; }
        [DataMember]
        public bool? Monthly { get; set; }
        [DataMember]
        public int? MonthFrequency { get; set; }
        [DataMember]
        public bool? OnMonthDay { get; set; }
        [DataMember]
        public int? MonthDay { get; set; }
        [DataMember]
        public int? MonthWeekNum { get; set; }
        [DataMember]
        public int? MonthWeekDay { get; set; }
        /// <summary>
        /// Null when it was never set.
        /// </summary>
        [DataMember]
        public DateTime? LastRun { get; set; }
        #endregion
    }
}
