/*
 * Mutable record for a hotel booking segment, with a parameterless constructor and one read-write
 * property per private field. It does no parsing, validation or cross-field checks. Callers fill
 * it property by property, so nothing enforces that OutDate follows InDate, that NumberOfRooms is
 * positive or that RateCurrency belongs with RateAmount.
 */
using System;

namespace Fenvato.GDTools
{
    public class PassiveHotelSegment
    {
        /// <summary>
        /// The string fields have no initialiser, unlike those in NonProgrammaticSSR, so every
        /// string property returns null until it is assigned.
        /// </summary>
        private string cityCode;
        /// <summary>
        /// Both dates start at DateTime.MinValue and keep whatever time-of-day part a caller
        /// supplies.
        /// </summary>
        private DateTime inDate;
        private DateTime outDate;
        private string confirmationNumber;
        private int numberOfRooms;
        private string roomType;
        private string chainCode;
        private string rateCurrency;
        private double rateAmount;
        private bool roomsGuaranteed;
        private string supplementaryInfo;
        private string propertyNumber;
        private string address1;
        private string address2;
        private string address3;
        private string phone;
        private string fax;

        /// <summary>
        /// Takes no XML node; every value must be set through the properties after construction.
        /// </summary>
        public PassiveHotelSegment()
        {
        }
        public string CityCode
        {
            get
            {
                return cityCode;
            }

            set
            {
                cityCode = value;
            }
        }

        public DateTime InDate
        {
            get
            {
                return inDate;
            }

            set
            {
                inDate = value;
            }
        }

        public DateTime OutDate
        {
            get
            {
                return outDate;
            }

            set
            {
                outDate = value;
            }
        }

        public string ConfirmationNumber
        {
            get
            {
                return confirmationNumber;
            }

            set
            {
                confirmationNumber = value;
            }
        }

        /// <summary>
        /// Any int is accepted here, including zero or a negative count; a new instance holds zero.
        /// </summary>
        public int NumberOfRooms
        {
            get
            {
                return numberOfRooms;
            }

            set
            {
                numberOfRooms = value;
            }
        }

        public string RoomType
        {
            get
            {
                return roomType;
            }

            set
            {
                roomType = value;
            }
        }

        public string ChainCode
        {
            get
            {
                return chainCode;
            }

            set
            {
                chainCode = value;
            }
        }

        public string RateCurrency
        {
            get
            {
                return rateCurrency;
            }

            set
            {
                rateCurrency = value;
            }
        }

        /// <summary>
        /// Held as a double with no rounding, so binary floating-point representation applies to
        /// amounts such as 0.10; its currency lives only in the separate RateCurrency string.
        /// </summary>
        public double RateAmount
        {
            get
            {
                return rateAmount;
            }

            set
            {
                rateAmount = value;
            }
        }

        /// <summary>
        /// Starts as false until a caller sets it explicitly.
        /// </summary>
        public bool RoomsGuaranteed
        {
            get
            {
                return roomsGuaranteed;
            }

            set
            {
                roomsGuaranteed = value;
            }
        }

        public string SupplementaryInfo
        {
            get
            {
                return supplementaryInfo;
            }

            set
            {
                supplementaryInfo = value;
            }
        }

        public string PropertyNumber
        {
            get
            {
                return propertyNumber;
            }

            set
            {
                propertyNumber = value;
            }
        }

        /// <summary>
        /// The three address lines are stored separately exactly as given; nothing joins, trims or
        /// orders them.
        /// </summary>
        public string Address1
        {
            get
            {
                return address1;
            }

            set
            {
                address1 = value;
            }
        }

        public string Address2
        {
            get
            {
                return address2;
            }

            set
            {
                address2 = value;
            }
        }

        public string Address3
        {
            get
            {
                return address3;
            }

            set
            {
                address3 = value;
            }
        }

        /// <summary>
        /// Phone and Fax are free-text strings with no format check.
        /// </summary>
        public string Phone
        {
            get
            {
                return phone;
            }

            set
            {
                phone = value;
            }
        }

        public string Fax
        {
            get
            {
                return fax;
            }

            set
            {
                fax = value;
            }
        }
    }
}
