using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.Core.Domain;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Services.SearchParser.Exceptions;

namespace Fenvato.Uapi.Helpers
{
    /// <summary>
    /// Converts terminal-style modifier codes into the service's rate category, bed type and
    /// amenity codes.
    /// </summary>
    public class WorldspanModifiersMapper : IWorldspanModifiersMapper
    {
        #region Fields

        //Mapping for Rate Category Codes
        private static readonly Dictionary<string, string> CodeMatches =
            new Dictionary<string, string>
            {
                {"GEN", "13"}, {"A", "13"},
                {"SEC", "10"}, {"N", "10"},
                {"COR", "4"}, {"C", "4"},
                {"PRO", "12"}, {"P", "12"},
                {"GVT", "8"}, {"G", "8"},
                {"SNR", "14"}, {"S", "14"},
                {"TVL", "16"}, {"I", "16"},
                {"TUR", "15"}, {"T", "15"},
                {"PKG", "11"}, {"K", "11"},
                {"CNV", "3"}, {"V", "3"},
                {"MIL", "9"}, {"M", "9"},
                {"WKD", "17"}, {"W", "17"},
                {"DAY", "5"}, {"Z", "5"}
            };

        // Mapping for Hotel Amenity Codes of type HA (see the UAPI: HSA85 and HOTELDESCRIPTIONS-SERVICE v42.0 code lists)
        private static readonly MultiMap<string, string> MappingHotelAmenities =
            new MultiMap<string, string>
            {
                {"AC", "5"},   {"AD", "6"},   {"BB", "8"},   { "BC", "228"},
                {"BF", "239"}, {"BI", "227"}, {"BQ", "105"}, { "BR", "46"}, 
                {"BS", "229"}, {"BT", "107"}, {"CB", "159"}, { "CD", "22"}, 
                {"CF", "20"},  {"CN", "269"}, {"CO", "254"}, { "CP", "289"}, 
                {"CR", "15"},  {"CS", "16"},  {"CX", "26"},  { "DC", "195"},
                {"DP", "255"}, {"EC", "34"},  {"EF", "345"}, { "EL", "33"}, 
                {"EX", "256"}, {"FB", "161"}, {"FP", "42"}, {"GR", "44"},
                {"GS", "236"}, {"GV", "257"}, {"HB", "237"}, {"HD", "240"},
                {"HR", "47"}, {"IA", "900"}, {"IB", "241"},  {"IC", "901"}, 
                {"IF", "222"}, {"IN", "260"}, {"IP", "54"},  {"IW", "286"},
                {"JZ", "55"}, {"KT", "262"}, {"LB", "165"}, {"LM", "108"},
                {"ML", "103"}, {"MS", "154"}, {"MV", "902"},  { "NS", "198"},
                {"OF", "238"}, {"OP", "66"}, {"OV", "903"}, { "PA", "229"},
                {"PB", "263"}, {"PK", "57"}, {"RB", "231"}, {"RM", "77"}, 
                {"RS", "76"}, {"SA", "79"}, {"SC", "230"}, {"SP", "84"}, 
                {"SS", "232"}, {"TA", "199"}, {"TC", "233"},{"VP", "97"},
                {"WA", "101"}, {"WE", "904"}, {"WS", "104"},{"WT", "234"}
            };

        // Mapping for Hotel Amenity Codes of type RA (see the UAPI: HSA85 and HOTELDESCRIPTIONS-SERVICE v42.0 code lists)
        private static readonly MultiMap<string, string> MappingRoomAmenities =
            new MultiMap<string, string>
            {
                //Smoking Restrictions or Policy
                {"RF", "88"} // Smokefree guestroom/area
			};

        //Mapping for Worldspan (bedding codes) UAPI "Bed Type : BT"
        //Not supported - Unknown (7), Water or Value Added (9), Rollaway (X), Crib (Y), Trundle"
        private static readonly Dictionary<string, string> MappingBedTypeToAmenityCodeRa =
            new Dictionary<string, string>
            {
                {"W", "195"} //Rooms are offered with beds covered with a water-resistant material.
            };

        //Mapping for Worldspan (bedding codes) to USAPI "Bed Type : BT"
        private static readonly Dictionary<string, string> MappingBedTypeToBedType =
            new Dictionary<string, string>
            {
                {"F", "Futon"},
                {"U", "Futon"},
                {"D", "Double"},
                {"T", "Twin"},
                {"K", "King"},
                {"Q", "Queen"}
            };
        #endregion

        #region Mapping methods

        /// <summary>
        /// Maps semantic representations of rate category codes from the Worldspan RC* to the USAPI rate category codes.
        /// </summary>
        /// <param name="worldspanRcCodes">Rate category code(s) to map. Such as GEN, SEC, COR, etc.</param>
        /// <returns>
        /// Collection of the mapped rate category codes.
        /// </returns>
        public IEnumerable<string> MapRateCategoryCodes(IEnumerable<string> worldspanRcCodes)
        {
            // A null input gives an empty list. An unknown code throws KeyNotFoundException, and
            // only when the result is enumerated, because Select is deferred.
            return worldspanRcCodes?.Select(c => CodeMatches[c]) ?? new List<string>(0);
        }

        /// <summary>
        /// Tries to map semantic representations of bedding codes from the Worldspan /B* format to the Universal API format.
        /// </summary>
        /// <param name="worldspanBeddingCodes">Bedding code(s) to map. Such as 2W, D, 2T, etc.</param>
        /// <param name="mappedAmenityParameters">The object that will contain the parameters of the translation result. May be null</param>
        /// <returns>The mapping result as <see cref="IAmenityParameters"/></returns>
        /// <exception cref="ParseException">If some a code not supported or code is unknown.</exception>
        public IAmenityParameters MapBeddingTypeToAmenityCodes(IEnumerable<string> worldspanBeddingCodes, IAmenityParameters mappedAmenityParameters)
        {
            // The anchored alternatives let exactly one group match a whole code: F, F1 or F2 is a
            // futon; an optional count 1-8 before D, K, Q, T or U is a bed type; W or 1W is a room
            // amenity.
            Regex reg = new Regex(@"^((?<futon>F[12]?)|(?<bedTypeAmenity>[1-8]?[DKQTU])|(?<roomAmenity>1?W))$", RegexOptions.Compiled);

            if (mappedAmenityParameters == null)
                mappedAmenityParameters = new UapiAmenityParametersMappingResult();

            // The codes must not be null. The first code that fails to match throws and stops the
            // loop, and entries added for earlier codes stay in the passed-in object.
            foreach (string code in worldspanBeddingCodes)
            {
                var res = reg.Match(code);
                if (!res.Success)
                    throw new ParseException("INVALID CODE IN /B- .. SEE HG*B");

                string word_Futon    = res.Groups["futon"].Value;
                string word_BedTypeA = res.Groups["bedTypeAmenity"].Value;
                string word_RoomA    = res.Groups["roomAmenity"].Value;

                if (!string.IsNullOrEmpty(word_Futon))
                {
                    string BedCode = word_Futon.Substring(0, 1);
                    // The count follows the letter, e.g. "F2" gives Futon with 2 beds, and a plain
                    // "F" gives 1.
                    int    BedNum  = word_Futon.Length==2 ? int.Parse(word_Futon.Substring(1, 1)) : 1;

                    mappedAmenityParameters.BedTypeCodeNumberOfBeds.Add(new BedTypeNumberOfBeds(MappingBedTypeToBedType[BedCode], BedNum));
                }

                if (!string.IsNullOrEmpty(word_BedTypeA))
                {
                    // Here the count comes before the letter, e.g. "2T" gives Twin with 2 beds,
                    // and "D" gives Double with 1.
                    string Bed1     = word_BedTypeA.Length == 2 ? word_BedTypeA.Substring(1, 1) : word_BedTypeA.Substring(0, 1);
                    int    Num1    = word_BedTypeA.Length == 2 ? int.Parse(word_BedTypeA.Substring(0, 1)) : 1;

                    mappedAmenityParameters.BedTypeCodeNumberOfBeds.Add(new BedTypeNumberOfBeds(MappingBedTypeToBedType[Bed1], Num1));
                }

                if (!string.IsNullOrEmpty(word_RoomA))
                    {
                        // A leading 1 is dropped, so "1W" and "W" both add room amenity "195".
                        string w          = word_RoomA.Length == 2 ? word_RoomA.Substring(1, 1) : word_RoomA.Substring(0, 1);
						mappedAmenityParameters.RoomAmenities.Add(MappingBedTypeToAmenityCodeRa[w]);
                    }
            }

            return mappedAmenityParameters;
        }

        /// <summary>
        /// Tries to map semantic representations of amenity codes from the Worldsppan HA* to the Universal API format.
        /// </summary>
        /// <param name="worldspanAmenityCodes">Amenity code(s) to map. Such as PA, PB, SA, etc.</param>
        /// <param name="mappedAmenitiParameters">The object that will contain the parameters of the translation result. May be null</param>
        /// <returns>The mapping result as <see cref="IAmenityParameters"/></returns>
        public IAmenityParameters MapAmenityCodes(IEnumerable<string> worldspanAmenityCodes, IAmenityParameters mappedAmenitiParameters)
        {
            if (mappedAmenitiParameters == null)
                mappedAmenitiParameters = new UapiAmenityParametersMappingResult();

            // Unknown codes do not throw here. A repeated input code adds its values again.
            foreach (string code in worldspanAmenityCodes)
            {
                // The hotel map is checked first, so a code found in both maps is added only as a
                // hotel amenity.
                if (MappingHotelAmenities.ContainsKey(code))
                {
                    mappedAmenitiParameters.HotelAmenities.AddRange(MappingHotelAmenities[code]);
                }
                else if (MappingRoomAmenities.ContainsKey(code))
                {
                    mappedAmenitiParameters.RoomAmenities.AddRange(MappingRoomAmenities[code]);
                }
                else
                {
                    //Parser handle exception.
                    mappedAmenitiParameters.UnsupportedCodes.Add(code);                     
                }
            }

            return mappedAmenitiParameters;
        }
        #endregion
    }
}
