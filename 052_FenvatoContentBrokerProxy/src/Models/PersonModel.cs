/*
 * Holds one passenger's number, type code and age; DateOfBirth is nullable, so an absent date
 * reads as null.
 */
using System;

namespace Fenvato.ContentBrokerProxy.Models
{
    public class PersonModel
    {
        #region [Public Properties]
        public int PassengerNumber { get; set; }
        public string PassengerTypeCode { get; set; }
        public int Age { get; set; }
        public DateTime? DateOfBirth { get; set; }
        #endregion
    }
}
