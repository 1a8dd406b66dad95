/*
 * Holds group-booking settings as an aggregate entity that serializes through data contracts.
 * Every setting is nullable, so each flag has a third, unset state besides true and false. Readers
 * must decide what null means.
 */
using System;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using Fenvato.Smartpoint.Enterprise.Utilities;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]
    [Obsolete("Group Booking functionality will dissapear. Class is marked as obsolete until it can be safely removed.")]
    public class GbConfiguration : BaseEntityAggregate
    {
        [DataMember]
        public Boolean? SubmitWhenAllTravellersAdded { get; set; }

        [DataMember]
        public bool? ContactEmailMandatory { get; set; }

        [DataMember]
        public bool? ContactPhoneMandatory { get; set; }

        [DataMember]
        public bool? ContactAddressMandatory { get; set; }

        [DataMember]
        public bool? ShowNonDisclosureAgreement { get; set; }

        [DataMember]
        public string NonDisclosureAgreementText { get; set; }
    }
}
