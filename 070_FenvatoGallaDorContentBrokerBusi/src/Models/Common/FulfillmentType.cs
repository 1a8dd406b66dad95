/*
 * Describes how a ticket is delivered: fulfillment code, address, recipient name, location,
 * identification type and number, and payment details. Only PaymentDetails is initialized, to an
 * empty list; the other properties start null.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;
using System;
using System.Collections.Generic;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class FulfillmentType : IFulfillmentType
    {

        public FulfillmentType()
        {
            this.PaymentDetails = new List<PaymentDetailType>();
        }

        public IEnumerable<PaymentDetailType> PaymentDetails { get; set; }
        public AddressInfo Address { get; set; }
        public PersonNameType Name { get; set; }
        public FulfillmentCode Type { get; set; }
        public string Location { get; set; }
        public FulfillmentIdentificationTypeCode IdentificationType { get; set; }
        public string IdentificationNumber { get; set; }
    }
}
