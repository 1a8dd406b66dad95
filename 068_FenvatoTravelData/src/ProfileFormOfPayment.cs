/*
 * Separates a profile's business and personal forms of payment.
 */
using System.Collections.Generic;

namespace Fenvato.TravelData
{
    public sealed class ProfileFormOfPayment
    {
        public List<FormOfPayment> BusinessFormOfPayment { get; internal set; }

        public List<FormOfPayment> PersonalFormOfPayment { get; internal set; }

        /// <summary>
        /// Both lists start empty rather than null.
        /// </summary>
        public ProfileFormOfPayment()
        {
            BusinessFormOfPayment = new List<FormOfPayment>();
            PersonalFormOfPayment = new List<FormOfPayment>();
        }
    }
}
