namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    using System;
    /// <summary>
    /// A non IATA location class. Contains an IATA code padded on the left
    /// </summary>
    public class NonIATALocation : IATALocationWithSupplierInfo
    {
        /// <summary>
        /// The IATA Padding Character.
        /// </summary>
        public const char IATAPaddingCharacter = ' ';

        /// <summary>
        /// Initializes a new instance of the <see cref="NonIATALocation"/> class.
        /// </summary>
        /// <param name="supplierCode">The supplier code.</param>
        /// <param name="locationName">The location name.</param>
        /// <param name="locationType">The travel type.</param>
        public NonIATALocation(string supplierCode, string locationName, LocationType locationType)
            : base(DeriveIATACompatibleCodeFromSupplierCode(supplierCode), locationType, supplierCode)
        {
            // The city name is the supplier's name for the location, not a name from the IATA
            // list.
            CityName = locationName;
        }

        /// <summary>
        /// Derives the IATA compatible code from supplier code.
        /// </summary>
        /// <param name="supplierCode">The supplier code.</param>
        /// <returns></returns>
        /// <exception cref="System.NullReferenceException">The supplier code cannot be null</exception>
        public static string DeriveIATACompatibleCodeFromSupplierCode(string supplierCode)
        {
            // An empty supplier code is rejected the same way as null.
            if (string.IsNullOrEmpty(supplierCode))
            {
                throw new NullReferenceException("The supplier code cannot be null");
            }

            string ucSupplierCode = supplierCode.ToUpperInvariant();

            // A negative index means fewer than 3 characters.
            int startIndex = ucSupplierCode.Length - 3;

            string returnValue;

            if (startIndex < 0)
            {
                // Left pad short strings with space characters
                returnValue = ucSupplierCode.PadLeft(3, IATAPaddingCharacter);
            }
            else
            {
                // Get last 3 characters of long strings in capitals
                returnValue = ucSupplierCode.Substring(startIndex);
            }

            // Always 3 characters long: "ab" gives " AB" and "parisn" gives "ISN", so different
            // supplier codes with the same ending give the same code.
            return returnValue;
        }
    }
}
