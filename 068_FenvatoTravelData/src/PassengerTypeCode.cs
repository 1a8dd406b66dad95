using System.Collections.ObjectModel;
using System.Linq;

namespace Fenvato.TravelData
{
    /// <summary>
    /// A known type of passenger.
    /// </summary>
	public sealed class PassengerTypeCode
	{
        /// <summary>
        /// Loaded from the cache the first time it is read, then kept for the life of the process.
        /// The load is not locked.
        /// </summary>
        private static ReadOnlyCollection<PassengerTypeCode> allPassengerTypesCodes = null;

        /// <summary>
        /// An unknown code still constructs, but Description stays null. Only this path trims the
        /// description.
        /// </summary>
        public PassengerTypeCode(string code)
		{
            this.Code = code;

            var row = Cache.CacheHelper.GetPassengerTypeCode(code);
            if (row != null)
            {
                this.Description = row.Description.Trim();
            }
		}

        /// <summary>
        /// A null row leaves both properties null, and that instance is still added to the list.
        /// </summary>
        private PassengerTypeCode(Cache.CacheDataset.PassengerTypeCodeRow passengerTypeCodeRow)
        {
            if (passengerTypeCodeRow == null)
            {
                return;
            }

            this.Code = passengerTypeCodeRow.Code;
            this.Description = passengerTypeCodeRow.Description;
        }

        /// <summary>
        /// The passenger type code.
        /// </summary>
        public string Code { get; internal set; }

        /// <summary>
        /// A description of the passenger type code.
        /// </summary>
        public string Description { get; internal set; }

        /// <summary>
        /// The read only list of all passenger type codes.
        /// </summary>
        public static ReadOnlyCollection<PassengerTypeCode> AllPassengerTypeCodes
        {
			get
			{
				if (allPassengerTypesCodes == null) {
					var tempRows = Cache.CacheHelper.GetAllPassengerTypeCodes();
					// The descriptions here come from the cache untrimmed, unlike those from the
					// public constructor.
					var tempList = tempRows.Select(row => (new PassengerTypeCode(row)));
					allPassengerTypesCodes = new ReadOnlyCollection<PassengerTypeCode>(tempList.ToList());
				}
                return allPassengerTypesCodes;
            }
		}

        /// <summary>
        /// Friendly string representation of the passenger type code.
        /// </summary>
        public override string ToString()
        {
            return this.Code;
        }
    }
}
