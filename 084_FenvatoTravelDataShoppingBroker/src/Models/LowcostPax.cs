/*
 * Describes one passenger of a low-cost booking; LowcostBooking reads the first passenger's names
 * and counts the list.
 */
#region

using System;

#endregion

namespace Fenvato.TravelData.ShoppingBroker.Models
{
    public class LowcostPax
    {
        public int Id { get; set; }

        public PassengerType PassengerTypeCode { get; set; }

        public string FullName
        {
            get
            {
                // Joins first and last name with one space; a null part becomes empty, leaving a
                // leading or trailing space.
                return string.Format("{0} {1}", FirstName, LastName);
            }
        }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Mail { get; set; }

        public DateTime DateOfBirth { get; set; }

        public int Number { get; set; }

        public double BaseFareAmt { get; set; }

        public double TaxAmt { get; set; }

        public double TotalAmount { get; set; }

        public string Currency { get; set; }
    }
}
