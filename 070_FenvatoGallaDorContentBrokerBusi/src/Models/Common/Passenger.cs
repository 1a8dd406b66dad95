/*
 * Describes a traveller with address, phone, email, discount and loyalty cards, seat preferences,
 * a name and an age. The age comes from the date of birth when one is known. Age and DateOfBirth
 * read each other through the private age and dateOfBirth fields, so the order in which they are
 * set decides which value wins.
 */
using System;
using System.Collections.Generic;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Enums;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;
using Fenvato.Rail.RCH;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class Passenger : Resource, IPassenger
    {
        private uint age;
        private OperationValueModel dateOfBirth;
        #region constructors

        public Passenger()
        {
            this.Address = new AddressInfo();
            this.Telephone = new TelephoneInfo();
            this.DiscountCards = new List<DiscountCard>();
            this.CustLoyalty = new List<CustLoyalty>();
            this.SeatPreferences = new List<SeatPreference>();
            this.Email = new OperationValueModel();
            this.AgencyEmail = new OperationValueModel();
            // Starts as an empty model whose DateValue is the default, so Age falls back to the
            // stored age until a real date is set.
            this.DateOfBirth = new OperationValueModel();
            this.PersonName = new PassengerName();
        }

        #endregion constructors
        public AddressInfo Address
        {
            get;
            set;
        }

        /// <summary>
        /// Declared directly, since Passenger derives from Resource rather than OperationModel.
        /// </summary>
        public bool OperationSpecified
        {
            get;
            set;
        }

        public ActionType Operation
        {
            get;
            set;
        }
        public uint Age
        {
            get
            {
                // Without a real date of birth the stored age is used, and an unset age of 0 reads
                // as 35.
                if (this.DateOfBirth == null || this.DateOfBirth.DateValue == default(DateTime))
                {
                    if (this.age == 0)
                        return 35; //Adult
                    else
                        return this.age;
                }
                else
                {
                    TimeSpan toReturn = DateTime.Now - this.DateOfBirth.DateValue;
                    // Counts whole 365-day years, so 3,660 days since birth gives 10.
                    return (uint)toReturn.Days / 365;
                }
            }
            set { this.age = value; }
        }
        public string PTC
        { get; set; }
        public OperationValueModel DateOfBirth
        {
            get
            {
                // Creates a date only when the field is null and an age was set: age 30 gives now
                // minus 10,950 days, from which Age reads back 30. The new object is kept in the
                // field, so a later Age assignment no longer changes what Age returns.
                if (this.dateOfBirth == null && this.age != 0)
                {
                    this.dateOfBirth = new OperationValueModel();
                    this.dateOfBirth.DateValue = DateTime.Now.Subtract(new TimeSpan(365 * (int)this.age, 0, 0, 0));
                    return this.dateOfBirth;
                }
                else
                {
                    return this.dateOfBirth;
                }
            }
            set { this.dateOfBirth = value; }
        }

        public IList<DiscountCard> DiscountCards
        {
            get;
            set;
        }
        public IList<CustLoyalty> CustLoyalty
        {
            get;
            set;
        }
        public OperationValueModel Email
        { get; set; }
        public OperationValueModel AgencyEmail
        { get; set; }

        public PassengerName PersonName
        {
            get;
            set;
        }
        public TelephoneInfo Telephone
        { get; set; }
        public string Gender
        { get; set; }
        public IList<SeatPreference> SeatPreferences
        {
            get;
            set;
        }
    }
}
