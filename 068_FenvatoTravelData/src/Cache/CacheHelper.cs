/*
 * Serves lookups over the reference tables, such as locations, countries, carriers, currencies,
 * SSR codes and car and hotel data, from one typed dataset shared by the whole process. Every
 * public method goes through Rows, which reaches the dataset through the Data property. The first
 * lookup of any kind therefore triggers the load, and all later lookups reuse it. Single lookups
 * return the first row whose key equals the argument under Same, or null. Name searches use
 * NameMatches, and list methods return every row of a table. Each call builds a fresh list, so
 * callers never hold a live view of a table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace Fenvato.TravelData.Cache
{
    /// <summary>
    /// Reads the reference data cache. The cache is the XML file "TravelDataCache.xml" in the
    /// program's folder (where this assembly ships), read once into a <see cref="CacheDataset"/>;
    /// a missing file gives empty tables, so lookups then find nothing.
    /// </summary>
    public static class CacheHelper
    {
        private const string CacheFileName = "TravelDataCache.xml";
        /// <summary>
        /// Guards the check and assignment of dataset, so two threads that race on the first lookup
        /// cannot both read the file and keep different datasets.
        /// </summary>
        private static readonly object Sync = new object();
        /// <summary>
        /// Null until the first successful load. After that it is never replaced or cleared, so a
        /// cache file changed later is not seen until the process restarts.
        /// </summary>
        private static CacheDataset dataset;

        private static string CacheFilePath
        {
            // BaseDirectory is the app domain's base folder, not Environment.CurrentDirectory, so
            // changing the working directory does not move the cache.
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CacheFileName); }
        }

        private static CacheDataset Data
        {
            get
            {
                // Every access takes the lock, even after loading. The lock only covers getting
                // the reference; callers read the rows after it is released.
                lock (Sync)
                {
                    if (dataset == null)
                    {
                        // Built in a local and published only after ReadXml returns. If reading
                        // throws, dataset stays null and the next lookup tries the file again
                        // instead of seeing a half-filled dataset.
                        var loaded = new CacheDataset();
                        // Without the file the dataset keeps its typed but empty tables, so Rows
                        // still finds every table by name and lookups give null or empty lists
                        // rather than throwing.
                        if (File.Exists(CacheFilePath))
                        {
                            // IgnoreSchema reads the data into the schema the typed dataset
                            // already defines and ignores any inline schema in the file; elements
                            // that fit no table or column are discarded.
                            loaded.ReadXml(CacheFilePath, XmlReadMode.IgnoreSchema);
                        }

                        dataset = loaded;
                    }

                    return dataset;
                }
            }
        }

        /// <summary>
        /// Precondition: table must name a table CacheDataset defines, because DataTableCollection
        /// returns null for an unknown name. Cast&lt;T&gt; checks each row against the typed row
        /// class, and ToList copies the rows at call time so later enumeration does not walk the
        /// live table.
        /// </summary>
        private static IEnumerable<T> Rows<T>(string table) where T : DataRow
        {
            return Data.Tables[table].Rows.Cast<T>().ToList();
        }

        /// <summary>
        /// Ordinal and case-insensitive, so "lhr" equals "LHR" with no culture rules. Two nulls
        /// count as equal; a null and a string do not.
        /// </summary>
        private static bool Same(string left, string right)
        {
            return string.Equals(left, right, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A row with no value never matches, and a null search name matches nothing. With
        /// allowPartialMatch the name may appear anywhere in the value: "heath" matches "London
        /// Heathrow" because IndexOf finds it at 7, while exact matching rejects it. In partial
        /// mode an empty name matches every non-empty value, since IndexOf of an empty string is 0.
        /// </summary>
        private static bool NameMatches(string value, string name, bool allowPartialMatch)
        {
            if (string.IsNullOrEmpty(value) || name == null)
            {
                return false;
            }

            return allowPartialMatch ? value.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0 : Same(value, name);
        }

        #region Locations

        /// <summary>
        /// The location with the code; when a code is both a city and an airport, the type asked
        /// for (or preferred) decides. An airport code that names only a city (LON, an entry's
        /// city) gives the city.
        /// </summary>
        public static CacheDataset.LocationRow GetAirport(string code, LocationType locationType)
        {
            // All rows sharing the code are collected first, because one code can belong to both a
            // city row and an airport row.
            var matches = Rows<CacheDataset.LocationRow>("Location").Where(r => Same(r.Code, code)).ToList();
            switch (locationType)
            {
                case LocationType.City:
                    // No fallback here: if the code exists only as an airport, City gives null.
                    return matches.FirstOrDefault(r => !r.IsAirport);
                case LocationType.Airport:
                case LocationType.AirportOrCityAirportPreferred:
                    // With rows [city X, airport X], both airport types pick the airport; with
                    // only the city row, they fall back to it.
                    return matches.FirstOrDefault(r => r.IsAirport) ?? matches.FirstOrDefault();
                default:
                    // Any other location type prefers the city row and otherwise takes the first
                    // match. An unknown code gives null in every branch.
                    return matches.FirstOrDefault(r => !r.IsAirport) ?? matches.FirstOrDefault();
            }
        }

        public static IEnumerable<CacheDataset.LocationRow> GetLocationsByType(LocationType locationType)
        {
            var rows = Rows<CacheDataset.LocationRow>("Location");
            switch (locationType)
            {
                case LocationType.Airport:
                    return rows.Where(r => r.IsAirport).ToList();
                case LocationType.City:
                    return rows.Where(r => !r.IsAirport).ToList();
                default:
                    // Every other type, AirportOrCityAirportPreferred included, returns all
                    // location rows unfiltered.
                    return rows;
            }
        }

        public static IEnumerable<CacheDataset.LocationRow> GetLocationsWithNameMatch(string name, bool allowPartialMatch)
        {
            return Rows<CacheDataset.LocationRow>("Location").Where(r => NameMatches(r.Name, name, allowPartialMatch)).ToList();
        }

        public static IEnumerable<CacheDataset.RailStationRow> GetRailStation()
        {
            return Rows<CacheDataset.RailStationRow>("RailStation");
        }

        public static CacheDataset.CountryRow GetCountry(string code)
        {
            // Only the IsoCodeAlpha2 column is compared.
            return Rows<CacheDataset.CountryRow>("Country").FirstOrDefault(r => Same(r.IsoCodeAlpha2, code));
        }

        public static IEnumerable<CacheDataset.CountryRow> GetAllCountries()
        {
            return Rows<CacheDataset.CountryRow>("Country");
        }

        public static IEnumerable<CacheDataset.MunicipalCodesRow> GetMunicipalCodes(string category)
        {
            return Rows<CacheDataset.MunicipalCodesRow>("MunicipalCodes").Where(r => Same(r.Category, category)).ToList();
        }

        #endregion

        #region Air

        public static CacheDataset.CarrierRow GetCarrier(string code)
        {
            return Rows<CacheDataset.CarrierRow>("Carrier").FirstOrDefault(r => Same(r.Code, code));
        }

        public static IEnumerable<CacheDataset.CarrierRow> GetVendorsWithNameMatch(string name, bool allowPartialMatch)
        {
            // A carrier matches when either its Name or its ShortName matches. Where yields each
            // row at most once, even when both match.
            return Rows<CacheDataset.CarrierRow>("Carrier").Where(r => NameMatches(r.Name, name, allowPartialMatch) || NameMatches(r.ShortName, name, allowPartialMatch)).ToList();
        }

        public static CacheDataset.EquipmentTypeRow GetEquipment(string code)
        {
            return Rows<CacheDataset.EquipmentTypeRow>("EquipmentType").FirstOrDefault(r => Same(r.Code, code));
        }

        public static IEnumerable<CacheDataset.CabinClassRow> GetCabinClass()
        {
            return Rows<CacheDataset.CabinClassRow>("CabinClass");
        }

        public static CacheDataset.PassengerTypeCodeRow GetPassengerTypeCode(string code)
        {
            return Rows<CacheDataset.PassengerTypeCodeRow>("PassengerTypeCode").FirstOrDefault(r => Same(r.Code, code));
        }

        public static IEnumerable<CacheDataset.PassengerTypeCodeRow> GetAllPassengerTypeCodes()
        {
            return Rows<CacheDataset.PassengerTypeCodeRow>("PassengerTypeCode");
        }

        public static IEnumerable<CacheDataset.NameChange_Restricted_CarriersRow> GetNameChange_Restricted_Carriers()
        {
            return Rows<CacheDataset.NameChange_Restricted_CarriersRow>("NameChange_Restricted_Carriers");
        }

        public static IEnumerable<CacheDataset.AIRLINE_EMD_DATARow> GetAllAirlineEmdData()
        {
            return Rows<CacheDataset.AIRLINE_EMD_DATARow>("AIRLINE_EMD_DATA");
        }

        public static IEnumerable<CacheDataset.EMD_RFIC_CODESRow> GetEmdRficCodes()
        {
            return Rows<CacheDataset.EMD_RFIC_CODESRow>("EMD_RFIC_CODES");
        }

        public static CacheDataset.CurrencyRow GetCurrency(string code)
        {
            return Rows<CacheDataset.CurrencyRow>("Currency").FirstOrDefault(r => Same(r.Code, code));
        }

        public static IEnumerable<CacheDataset.CurrencyRow> GetAllCurrencies()
        {
            return Rows<CacheDataset.CurrencyRow>("Currency");
        }

        #endregion

        #region SSR codes

        /// <summary>The special service requests defined for the host.</summary>
        public static IEnumerable<CacheDataset.SpecialServiceRequestsRow> GetSpecialServiceRequests(Gds gds)
        {
            // For a defined member, gds.ToString() gives the enum member name, not any Description
            // text. The Gds column must therefore hold member names; case is ignored.
            return Rows<CacheDataset.SpecialServiceRequestsRow>("SpecialServiceRequests").Where(r => Same(r.Gds, gds.ToString())).ToList();
        }

        public static IEnumerable<CacheDataset.SsrIdentityCardCodesRow> GetSsrIdentityCardCodes()
        {
            return Rows<CacheDataset.SsrIdentityCardCodesRow>("SsrIdentityCardCodes");
        }

        public static IEnumerable<CacheDataset.SsrPaymentTypesRow> GetSsrPaymentTypes()
        {
            return Rows<CacheDataset.SsrPaymentTypesRow>("SsrPaymentTypes");
        }

        public static IEnumerable<CacheDataset.SsrResidentCodesRow> GetSsrResidentCodes()
        {
            return Rows<CacheDataset.SsrResidentCodesRow>("SsrResidentCodes");
        }

        public static IEnumerable<CacheDataset.SsrGendersRow> GetSsrGenders()
        {
            return Rows<CacheDataset.SsrGendersRow>("SsrGenders");
        }

        public static IEnumerable<CacheDataset.SsrDocumentTypesRow> GetSsrDocumentTypes()
        {
            return Rows<CacheDataset.SsrDocumentTypesRow>("SsrDocumentTypes");
        }

        public static IEnumerable<CacheDataset.SsrAddressTypesRow> GetSsrAddressTypes()
        {
            return Rows<CacheDataset.SsrAddressTypesRow>("SsrAddressTypes");
        }

        #endregion

        #region Car

        public static CacheDataset.CarTypeRow GetCarType(string code)
        {
            return Rows<CacheDataset.CarTypeRow>("CarType").FirstOrDefault(r => Same(r.Code, code));
        }

        public static IEnumerable<CacheDataset.CarTypeRow> GetCarTypeWithNameMatch(string name, bool allowPartialMatch)
        {
            return Rows<CacheDataset.CarTypeRow>("CarType").Where(r => NameMatches(r.Name, name, allowPartialMatch)).ToList();
        }

        public static CacheDataset.CarVendorsRow GetCarVendor(string code)
        {
            return Rows<CacheDataset.CarVendorsRow>("CarVendors").FirstOrDefault(r => Same(r.Code, code));
        }

        public static IEnumerable<CacheDataset.CarVendorsRow> GetCarVendors()
        {
            return Rows<CacheDataset.CarVendorsRow>("CarVendors");
        }

        public static IEnumerable<CacheDataset.Car_Category_CodeRow> GetAllVehicleCategory()
        {
            return Rows<CacheDataset.Car_Category_CodeRow>("Car_Category_Code");
        }

        public static IEnumerable<CacheDataset.Car_Fuel_TypeRow> GetAllVehicleFuel()
        {
            return Rows<CacheDataset.Car_Fuel_TypeRow>("Car_Fuel_Type");
        }

        public static IEnumerable<CacheDataset.Car_Size_CodeRow> GetAllVehicleSize()
        {
            return Rows<CacheDataset.Car_Size_CodeRow>("Car_Size_Code");
        }

        public static IEnumerable<CacheDataset.Car_Transmission_CodeRow> GetAllVehicleTransmission()
        {
            return Rows<CacheDataset.Car_Transmission_CodeRow>("Car_Transmission_Code");
        }

        public static IEnumerable<CacheDataset.Car_Rate_CategoryRow> GetAllRateCategory()
        {
            return Rows<CacheDataset.Car_Rate_CategoryRow>("Car_Rate_Category");
        }

        #endregion

        #region Hotel

        public static CacheDataset.HotelMasterRow GetHotelProperty(string propertyId)
        {
            // Exact, case-insensitive property ID match; if IDs repeat, the first row wins.
            return Rows<CacheDataset.HotelMasterRow>("HotelMaster").FirstOrDefault(r => Same(r.PropertyID, propertyId));
        }

        public static IEnumerable<CacheDataset.HotelMasterRow> GetAllHotels()
        {
            return Rows<CacheDataset.HotelMasterRow>("HotelMaster");
        }

        public static IEnumerable<CacheDataset.HotelMasterRow> GetHotelsWithNameMatch(string name, bool allowPartialMatch)
        {
            return Rows<CacheDataset.HotelMasterRow>("HotelMaster").Where(r => NameMatches(r.PropertyLongName, name, allowPartialMatch)).ToList();
        }

        public static IEnumerable<CacheDataset.HotelMasterRow> GetHotelsWithPropertyIDMatch(string propertyId, bool allowPartialMatch)
        {
            // Runs the name matcher on PropertyID. With allowPartialMatch, any ID containing the
            // text is returned, and an empty text returns every hotel that has an ID.
            return Rows<CacheDataset.HotelMasterRow>("HotelMaster").Where(r => NameMatches(r.PropertyID, propertyId, allowPartialMatch)).ToList();
        }

        public static IEnumerable<CacheDataset.Hotel_Rate_CategoryRow> GetAllHotelRateCategory()
        {
            return Rows<CacheDataset.Hotel_Rate_CategoryRow>("Hotel_Rate_Category");
        }

        public static IEnumerable<CacheDataset.BrandAssociationRow> GetallBrandAssociation()
        {
            return Rows<CacheDataset.BrandAssociationRow>("BrandAssociation");
        }

        public static IEnumerable<CacheDataset.HRILoyaltyRow> GetHRILoyalty()
        {
            return Rows<CacheDataset.HRILoyaltyRow>("HRILoyalty");
        }

        #endregion
    }
}
