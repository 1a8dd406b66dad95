/*
 * Holds the reference tables as one DataSet. Each table is a CacheTable whose rows come out as the
 * matching nested row class, so code reads a cast row's typed properties instead of indexing
 * columns by name. The constructor fixes every table's name, columns and column types, and the row
 * classes read those columns by the same names through Field, which turns a missing value into the
 * type's default. Because table, column and getter names must agree, renaming a column means
 * changing its constructor entry and its getter together. No keys or constraints are set, so
 * duplicate rows are kept.
 */
using System;
using System.Data;
using System.Reflection;

namespace Fenvato.TravelData.Cache
{
    /// <summary>
    /// The reference data cache (locations, carriers, currencies, car and hotel codes, SSR codes):
    /// a data set of plain tables whose rows are read through the typed row classes below.
    /// CacheHelper fills it from the cache XML file.
    /// </summary>
    public partial class CacheDataset : DataSet
    {
        /// <summary>
        /// Creates all tables empty; the data set holds no rows until something fills it. Tables
        /// keep the order of the Add calls, and each table name must be unique within the data set
        /// or Add throws.
        /// </summary>
        public CacheDataset()
        {
            // DataSetName is also the root element name the data set uses when written to or read
            // from XML.
            DataSetName = "CacheDataset";
            // Each spec is parsed by CacheTable: "Latitude|Double" gives a column Latitude of type
            // double, which LocationRow.Latitude reads back with Field<double>.
            Tables.Add(new CacheTable<LocationRow>("Location", "Code|String", "Name|String", "IsAirport|Boolean", "CityCode|String", "CityName|String", "StateCode|String", "StateName|String", "CountryCode|String", "CountryName|String", "MetroCode|String", "Latitude|Double", "Longitude|Double"));
            // Rail stations carry their own coordinates, and their time zone is kept as text.
            Tables.Add(new CacheTable<RailStationRow>("RailStation", "StationCode|String", "StationName|String", "CountryCode|String", "Latitude|Double", "Longitude|Double", "TimeZone|String", "IATACity|String", "StateCode|String", "Address|String", "CityIndicator|String", "RailDistributors|String", "VendorStationCode|String"));
            Tables.Add(new CacheTable<CarrierRow>("Carrier", "Code|String", "Name|String", "ShortName|String", "Type|String"));
            Tables.Add(new CacheTable<EquipmentTypeRow>("EquipmentType", "Code|String", "Name|String", "ShortName|String"));
            // PostalCodeDigits is the one Int32 column in this table; all the others are text.
            Tables.Add(new CacheTable<CountryRow>("Country", "IsoCodeAlpha2|String", "IsoCodeAlpha3|String", "IataCodeNumeric3|String", "Name|String", "CurrencyCode|String", "PostalCodeDigits|Int32"));
            // DecimalDigits is Int32, so CurrencyRow.DecimalDigits yields 0 both for a stored zero
            // and for a missing value.
            Tables.Add(new CacheTable<CurrencyRow>("Currency", "Code|String", "Name|String", "DecimalDigits|Int32"));
            Tables.Add(new CacheTable<CarTypeRow>("CarType", "Code|String", "Name|String"));
            Tables.Add(new CacheTable<CarVendorsRow>("CarVendors", "Code|String", "Name|String", "ShortName|String"));
            Tables.Add(new CacheTable<PassengerTypeCodeRow>("PassengerTypeCode", "Code|String", "Description|String"));
            Tables.Add(new CacheTable<HotelMasterRow>("HotelMaster", "PropertyID|String", "PropertyLongName|String"));
            // The car and hotel code tables from here to Hotel_Rate_Category spell their key
            // column CODE in capitals, and the CODE getter of each row class uses the same
            // spelling.
            Tables.Add(new CacheTable<Car_Category_CodeRow>("Car_Category_Code", "CODE|String", "Name|String"));
            Tables.Add(new CacheTable<Car_Fuel_TypeRow>("Car_Fuel_Type", "CODE|String", "Name|String"));
            Tables.Add(new CacheTable<Car_Size_CodeRow>("Car_Size_Code", "CODE|String", "Name|String"));
            Tables.Add(new CacheTable<Car_Transmission_CodeRow>("Car_Transmission_Code", "CODE|String", "Name|String"));
            Tables.Add(new CacheTable<Car_Rate_CategoryRow>("Car_Rate_Category", "CODE|String", "Name|String"));
            Tables.Add(new CacheTable<Hotel_Rate_CategoryRow>("Hotel_Rate_Category", "CODE|String", "Name|String"));
            // BrandAssociation links a brand code to a chain code; neither column is unique, so
            // one brand may appear under several chains.
            Tables.Add(new CacheTable<BrandAssociationRow>("BrandAssociation", "BrandCode|String", "ChainCode|String"));
            Tables.Add(new CacheTable<HRILoyaltyRow>("HRILoyalty", "Hotel_Brand|String", "Heading_1|String", "Heading_2|String", "Heading_3|String", "Loyalty|String"));
            Tables.Add(new CacheTable<NameChange_Restricted_CarriersRow>("NameChange_Restricted_Carriers", "Vendor_Code|String", "Description|String"));
            // The widest table: eleven columns, all text, read one to one by AIRLINE_EMD_DATARow.
            Tables.Add(new CacheTable<AIRLINE_EMD_DATARow>("AIRLINE_EMD_DATA", "CARRIER_CODE|String", "CARRIER_NAME|String", "RFIC|String", "RFICS|String", "FEE_DESC|String", "EMD_GROUP|String", "EMD_EMDTYPE|String", "ICW|String", "REFUND|String", "VOID|String", "EXCHANGE|String"));
            Tables.Add(new CacheTable<EMD_RFIC_CODESRow>("EMD_RFIC_CODES", "RFIC_CODE|String", "DESCRIPTION|String"));
            // CabinClass rows carry an AirlineCode, so the same Code may recur under different
            // airlines.
            Tables.Add(new CacheTable<CabinClassRow>("CabinClass", "AirlineCode|String", "Code|String", "Description|String"));
            Tables.Add(new CacheTable<SsrIdentityCardCodesRow>("SsrIdentityCardCodes", "Code|String", "Name|String"));
            Tables.Add(new CacheTable<SsrPaymentTypesRow>("SsrPaymentTypes", "Code|String", "Name|String"));
            Tables.Add(new CacheTable<SsrResidentCodesRow>("SsrResidentCodes", "Code|String", "Name|String"));
            Tables.Add(new CacheTable<SsrGendersRow>("SsrGenders", "Code|String", "Name|String"));
            Tables.Add(new CacheTable<SsrDocumentTypesRow>("SsrDocumentTypes", "Code|String", "Name|String"));
            Tables.Add(new CacheTable<SsrAddressTypesRow>("SsrAddressTypes", "Code|String", "Name|String"));
            // SpecialServiceRequests has six text columns; TextOption and TextStyle are read as
            // plain strings with no parsing here.
            Tables.Add(new CacheTable<SpecialServiceRequestsRow>("SpecialServiceRequests", "Gds|String", "Code|String", "Description|String", "Type|String", "TextOption|String", "TextStyle|String"));
            // Codes here are grouped by Category, which MunicipalCodesRow.Category reads.
            Tables.Add(new CacheTable<MunicipalCodesRow>("MunicipalCodes", "Category|String", "Code|String", "Name|String"));
        }

        /// <summary>
        /// A table whose rows are created as <typeparamref name="TRow"/>; columns are given as
        /// "name|type" with the type a System type name (String, Int32, Decimal, Boolean, Double).
        /// </summary>
        internal sealed class CacheTable<TRow> : DataTable where TRow : DataRow
        {
            internal CacheTable(string name, params string[] columns)
                : base(name)
            {
                foreach (string column in columns)
                {
                    // A spec without a bar leaves parts with one element, and reading parts[1]
                    // then throws; any text after a second bar is ignored.
                    string[] parts = column.Split('|');
                    // "PostalCodeDigits|Int32" becomes a column of type int; columns are added in
                    // the order the specs are given.
                    Columns.Add(parts[0], Type.GetType("System." + parts[1]));
                }
            }

            /// <summary>
            /// Reports TRow as the row type, so the row arrays the table creates are typed to the
            /// matching row class.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(TRow);
            }

            /// <summary>
            /// Every row the table creates, whether by NewRow or while rows are loaded, comes
            /// through here; that is what lets callers cast Rows entries to TRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                // The row classes' constructors are internal, so Activator is given NonPublic as
                // well as Public binding flags. The builder is passed as the single constructor
                // argument, and a TRow without a constructor taking a DataRowBuilder fails with an
                // exception here at row creation.
                return (TRow)Activator.CreateInstance(typeof(TRow), BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new object[] { builder }, null);
            }
        }

        /// <summary>
        /// Value of a column, or the type's default when the row holds none.
        /// </summary>
        internal static T Field<T>(DataRow row, string column)
        {
            // Indexing by name throws when the table has no column of that name, so a getter whose
            // name drifts from its column fails on every read.
            object value = row[column];
            // An empty cell holds DBNull and gives default(T): null for text, false for IsAirport,
            // 0 for Latitude or DecimalDigits. Otherwise the value is unboxed, so T must be the
            // column's exact type; a Double column read as Field<int> throws.
            return value == null || value == DBNull.Value ? default(T) : (T)value;
        }

        /// <summary>
        /// Row of the Location table, created through its CacheTable; its twelve getters map one to
        /// one onto the twelve columns declared in the constructor.
        /// </summary>
        public class LocationRow : DataRow
        {
            /// <summary>
            /// Internal, so rows come from the table's NewRowFromBuilder rather than from callers
            /// outside the assembly; the builder binds the row to its table's columns.
            /// </summary>
            internal LocationRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string Code
            {
                get { return Field<string>(this, "Code"); }
            }

            public string Name
            {
                get { return Field<string>(this, "Name"); }
            }

            /// <summary>
            /// A missing IsAirport value reads as false, the same as a stored false.
            /// </summary>
            public bool IsAirport
            {
                get { return Field<bool>(this, "IsAirport"); }
            }

            public string CityCode
            {
                get { return Field<string>(this, "CityCode"); }
            }

            public string CityName
            {
                get { return Field<string>(this, "CityName"); }
            }

            public string StateCode
            {
                get { return Field<string>(this, "StateCode"); }
            }

            public string StateName
            {
                get { return Field<string>(this, "StateName"); }
            }

            public string CountryCode
            {
                get { return Field<string>(this, "CountryCode"); }
            }

            public string CountryName
            {
                get { return Field<string>(this, "CountryName"); }
            }

            public string MetroCode
            {
                get { return Field<string>(this, "MetroCode"); }
            }

            /// <summary>
            /// A missing coordinate reads as 0.0, which is also a valid value, so a location with
            /// no stored position reads as lying at zero latitude and zero longitude.
            /// </summary>
            public double Latitude
            {
                get { return Field<double>(this, "Latitude"); }
            }

            public double Longitude
            {
                get { return Field<double>(this, "Longitude"); }
            }
        }

        /// <summary>
        /// Row of the RailStation table. Every getter except Latitude and Longitude returns text,
        /// and those two read 0.0 when empty, like LocationRow's.
        /// </summary>
        public class RailStationRow : DataRow
        {
            internal RailStationRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string StationCode
            {
                get { return Field<string>(this, "StationCode"); }
            }

            public string StationName
            {
                get { return Field<string>(this, "StationName"); }
            }

            public string CountryCode
            {
                get { return Field<string>(this, "CountryCode"); }
            }

            public double Latitude
            {
                get { return Field<double>(this, "Latitude"); }
            }

            public double Longitude
            {
                get { return Field<double>(this, "Longitude"); }
            }

            /// <summary>
            /// TimeZone comes back as the stored text, with no conversion to a time zone object.
            /// </summary>
            public string TimeZone
            {
                get { return Field<string>(this, "TimeZone"); }
            }

            public string IATACity
            {
                get { return Field<string>(this, "IATACity"); }
            }

            public string StateCode
            {
                get { return Field<string>(this, "StateCode"); }
            }

            public string Address
            {
                get { return Field<string>(this, "Address"); }
            }

            public string CityIndicator
            {
                get { return Field<string>(this, "CityIndicator"); }
            }

            public string RailDistributors
            {
                get { return Field<string>(this, "RailDistributors"); }
            }

            public string VendorStationCode
            {
                get { return Field<string>(this, "VendorStationCode"); }
            }
        }

        /// <summary>
        /// Row of the Carrier table: four text columns read by name, and a missing value in any of
        /// them reads as null.
        /// </summary>
        public class CarrierRow : DataRow
        {
            internal CarrierRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string Code
            {
                get { return Field<string>(this, "Code"); }
            }

            public string Name
            {
                get { return Field<string>(this, "Name"); }
            }

            public string ShortName
            {
                get { return Field<string>(this, "ShortName"); }
            }

            public string Type
            {
                get { return Field<string>(this, "Type"); }
            }
        }

        /// <summary>
        /// Row of the EquipmentType table: Code, Name and ShortName, all text.
        /// </summary>
        public class EquipmentTypeRow : DataRow
        {
            internal EquipmentTypeRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string Code
            {
                get { return Field<string>(this, "Code"); }
            }

            public string Name
            {
                get { return Field<string>(this, "Name"); }
            }

            public string ShortName
            {
                get { return Field<string>(this, "ShortName"); }
            }
        }

        /// <summary>
        /// Row of the Country table. The three code columns are kept as strings, so
        /// IataCodeNumeric3 keeps any leading zeros of the stored text.
        /// </summary>
        public class CountryRow : DataRow
        {
            internal CountryRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string IsoCodeAlpha2
            {
                get { return Field<string>(this, "IsoCodeAlpha2"); }
            }

            public string IsoCodeAlpha3
            {
                get { return Field<string>(this, "IsoCodeAlpha3"); }
            }

            public string IataCodeNumeric3
            {
                get { return Field<string>(this, "IataCodeNumeric3"); }
            }

            public string Name
            {
                get { return Field<string>(this, "Name"); }
            }

            /// <summary>
            /// Holds a currency code as text; it is not checked against the Currency table here.
            /// </summary>
            public string CurrencyCode
            {
                get { return Field<string>(this, "CurrencyCode"); }
            }

            /// <summary>
            /// Reads the Int32 column as int; an empty cell gives 0.
            /// </summary>
            public int PostalCodeDigits
            {
                get { return Field<int>(this, "PostalCodeDigits"); }
            }
        }

        /// <summary>
        /// Row of the Currency table: two text columns and the Int32 DecimalDigits.
        /// </summary>
        public class CurrencyRow : DataRow
        {
            internal CurrencyRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string Code
            {
                get { return Field<string>(this, "Code"); }
            }

            public string Name
            {
                get { return Field<string>(this, "Name"); }
            }

            public int DecimalDigits
            {
                get { return Field<int>(this, "DecimalDigits"); }
            }
        }

        /// <summary>
        /// Row of the CarType table, pairing a code with its name.
        /// </summary>
        public class CarTypeRow : DataRow
        {
            internal CarTypeRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string Code
            {
                get { return Field<string>(this, "Code"); }
            }

            public string Name
            {
                get { return Field<string>(this, "Name"); }
            }
        }

        /// <summary>
        /// Row of the CarVendors table; it has the same three text columns as EquipmentTypeRow, in
        /// a separate table and class.
        /// </summary>
        public class CarVendorsRow : DataRow
        {
            internal CarVendorsRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string Code
            {
                get { return Field<string>(this, "Code"); }
            }

            public string Name
            {
                get { return Field<string>(this, "Name"); }
            }

            public string ShortName
            {
                get { return Field<string>(this, "ShortName"); }
            }
        }

        /// <summary>
        /// Row of the PassengerTypeCode table, pairing a code with its Description.
        /// </summary>
        public class PassengerTypeCodeRow : DataRow
        {
            internal PassengerTypeCodeRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string Code
            {
                get { return Field<string>(this, "Code"); }
            }

            public string Description
            {
                get { return Field<string>(this, "Description"); }
            }
        }

        /// <summary>
        /// Row of the HotelMaster table; PropertyID is held as text, not as a number.
        /// </summary>
        public class HotelMasterRow : DataRow
        {
            internal HotelMasterRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string PropertyID
            {
                get { return Field<string>(this, "PropertyID"); }
            }

            public string PropertyLongName
            {
                get { return Field<string>(this, "PropertyLongName"); }
            }
        }

        /// <summary>
        /// Row of the Car_Category_Code table; its key getter is named CODE to match the column
        /// spelling.
        /// </summary>
        public class Car_Category_CodeRow : DataRow
        {
            internal Car_Category_CodeRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string CODE
            {
                get { return Field<string>(this, "CODE"); }
            }

            public string Name
            {
                get { return Field<string>(this, "Name"); }
            }
        }

        /// <summary>
        /// Row of the Car_Fuel_Type table, with the same CODE and Name pair as the other car code
        /// rows.
        /// </summary>
        public class Car_Fuel_TypeRow : DataRow
        {
            internal Car_Fuel_TypeRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string CODE
            {
                get { return Field<string>(this, "CODE"); }
            }

            public string Name
            {
                get { return Field<string>(this, "Name"); }
            }
        }

        /// <summary>
        /// Row of the Car_Size_Code table: CODE and Name, both text.
        /// </summary>
        public class Car_Size_CodeRow : DataRow
        {
            internal Car_Size_CodeRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string CODE
            {
                get { return Field<string>(this, "CODE"); }
            }

            public string Name
            {
                get { return Field<string>(this, "Name"); }
            }
        }

        /// <summary>
        /// Row of the Car_Transmission_Code table: CODE and Name, both text.
        /// </summary>
        public class Car_Transmission_CodeRow : DataRow
        {
            internal Car_Transmission_CodeRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string CODE
            {
                get { return Field<string>(this, "CODE"); }
            }

            public string Name
            {
                get { return Field<string>(this, "Name"); }
            }
        }

        /// <summary>
        /// Row of the Car_Rate_Category table, shaped like the other code-and-name rows.
        /// </summary>
        public class Car_Rate_CategoryRow : DataRow
        {
            internal Car_Rate_CategoryRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string CODE
            {
                get { return Field<string>(this, "CODE"); }
            }

            public string Name
            {
                get { return Field<string>(this, "Name"); }
            }
        }

        /// <summary>
        /// Row of the Hotel_Rate_Category table, the one hotel table among the CODE-and-Name rows.
        /// </summary>
        public class Hotel_Rate_CategoryRow : DataRow
        {
            internal Hotel_Rate_CategoryRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string CODE
            {
                get { return Field<string>(this, "CODE"); }
            }

            public string Name
            {
                get { return Field<string>(this, "Name"); }
            }
        }

        /// <summary>
        /// Row of the BrandAssociation table: a BrandCode with the ChainCode it is listed under.
        /// </summary>
        public class BrandAssociationRow : DataRow
        {
            internal BrandAssociationRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string BrandCode
            {
                get { return Field<string>(this, "BrandCode"); }
            }

            public string ChainCode
            {
                get { return Field<string>(this, "ChainCode"); }
            }
        }

        /// <summary>
        /// Row of the HRILoyalty table; the getter names, underscores included, are the column
        /// names read.
        /// </summary>
        public class HRILoyaltyRow : DataRow
        {
            internal HRILoyaltyRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string Hotel_Brand
            {
                get { return Field<string>(this, "Hotel_Brand"); }
            }

            public string Heading_1
            {
                get { return Field<string>(this, "Heading_1"); }
            }

            public string Heading_2
            {
                get { return Field<string>(this, "Heading_2"); }
            }

            public string Heading_3
            {
                get { return Field<string>(this, "Heading_3"); }
            }

            public string Loyalty
            {
                get { return Field<string>(this, "Loyalty"); }
            }
        }

        /// <summary>
        /// Row of the NameChange_Restricted_Carriers table, read by Vendor_Code and Description.
        /// </summary>
        public class NameChange_Restricted_CarriersRow : DataRow
        {
            internal NameChange_Restricted_CarriersRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string Vendor_Code
            {
                get { return Field<string>(this, "Vendor_Code"); }
            }

            public string Description
            {
                get { return Field<string>(this, "Description"); }
            }
        }

        /// <summary>
        /// Row of the AIRLINE_EMD_DATA table. All eleven getters return text, including REFUND,
        /// VOID and EXCHANGE, which are not converted to flags here.
        /// </summary>
        public class AIRLINE_EMD_DATARow : DataRow
        {
            internal AIRLINE_EMD_DATARow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string CARRIER_CODE
            {
                get { return Field<string>(this, "CARRIER_CODE"); }
            }

            public string CARRIER_NAME
            {
                get { return Field<string>(this, "CARRIER_NAME"); }
            }

            public string RFIC
            {
                get { return Field<string>(this, "RFIC"); }
            }

            public string RFICS
            {
                get { return Field<string>(this, "RFICS"); }
            }

            public string FEE_DESC
            {
                get { return Field<string>(this, "FEE_DESC"); }
            }

            public string EMD_GROUP
            {
                get { return Field<string>(this, "EMD_GROUP"); }
            }

            public string EMD_EMDTYPE
            {
                get { return Field<string>(this, "EMD_EMDTYPE"); }
            }

            public string ICW
            {
                get { return Field<string>(this, "ICW"); }
            }

            public string REFUND
            {
                get { return Field<string>(this, "REFUND"); }
            }

            public string VOID
            {
                get { return Field<string>(this, "VOID"); }
            }

            public string EXCHANGE
            {
                get { return Field<string>(this, "EXCHANGE"); }
            }
        }

        /// <summary>
        /// Row of the EMD_RFIC_CODES table; its DESCRIPTION getter is upper case, unlike the
        /// Description of other rows, to match its column.
        /// </summary>
        public class EMD_RFIC_CODESRow : DataRow
        {
            internal EMD_RFIC_CODESRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string RFIC_CODE
            {
                get { return Field<string>(this, "RFIC_CODE"); }
            }

            public string DESCRIPTION
            {
                get { return Field<string>(this, "DESCRIPTION"); }
            }
        }

        /// <summary>
        /// Row of the CabinClass table: AirlineCode, Code and Description, all text.
        /// </summary>
        public class CabinClassRow : DataRow
        {
            internal CabinClassRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string AirlineCode
            {
                get { return Field<string>(this, "AirlineCode"); }
            }

            public string Code
            {
                get { return Field<string>(this, "Code"); }
            }

            public string Description
            {
                get { return Field<string>(this, "Description"); }
            }
        }

        /// <summary>
        /// Row of the SsrIdentityCardCodes table, the first of six Ssr tables that share the Code
        /// and Name pair.
        /// </summary>
        public class SsrIdentityCardCodesRow : DataRow
        {
            internal SsrIdentityCardCodesRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string Code
            {
                get { return Field<string>(this, "Code"); }
            }

            public string Name
            {
                get { return Field<string>(this, "Name"); }
            }
        }

        /// <summary>
        /// Row of the SsrPaymentTypes table: Code and Name, both text.
        /// </summary>
        public class SsrPaymentTypesRow : DataRow
        {
            internal SsrPaymentTypesRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string Code
            {
                get { return Field<string>(this, "Code"); }
            }

            public string Name
            {
                get { return Field<string>(this, "Name"); }
            }
        }

        /// <summary>
        /// Row of the SsrResidentCodes table: Code and Name, both text.
        /// </summary>
        public class SsrResidentCodesRow : DataRow
        {
            internal SsrResidentCodesRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string Code
            {
                get { return Field<string>(this, "Code"); }
            }

            public string Name
            {
                get { return Field<string>(this, "Name"); }
            }
        }

        /// <summary>
        /// Row of the SsrGenders table: Code and Name, both text.
        /// </summary>
        public class SsrGendersRow : DataRow
        {
            internal SsrGendersRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string Code
            {
                get { return Field<string>(this, "Code"); }
            }

            public string Name
            {
                get { return Field<string>(this, "Name"); }
            }
        }

        /// <summary>
        /// Row of the SsrDocumentTypes table: Code and Name, both text.
        /// </summary>
        public class SsrDocumentTypesRow : DataRow
        {
            internal SsrDocumentTypesRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string Code
            {
                get { return Field<string>(this, "Code"); }
            }

            public string Name
            {
                get { return Field<string>(this, "Name"); }
            }
        }

        /// <summary>
        /// Row of the SsrAddressTypes table, the last of the Code-and-Name Ssr rows.
        /// </summary>
        public class SsrAddressTypesRow : DataRow
        {
            internal SsrAddressTypesRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string Code
            {
                get { return Field<string>(this, "Code"); }
            }

            public string Name
            {
                get { return Field<string>(this, "Name"); }
            }
        }

        /// <summary>
        /// Row of the SpecialServiceRequests table; all six getters return text, and a missing
        /// TextOption or TextStyle reads as null.
        /// </summary>
        public class SpecialServiceRequestsRow : DataRow
        {
            internal SpecialServiceRequestsRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string Gds
            {
                get { return Field<string>(this, "Gds"); }
            }

            public string Code
            {
                get { return Field<string>(this, "Code"); }
            }

            public string Description
            {
                get { return Field<string>(this, "Description"); }
            }

            public string Type
            {
                get { return Field<string>(this, "Type"); }
            }

            public string TextOption
            {
                get { return Field<string>(this, "TextOption"); }
            }

            public string TextStyle
            {
                get { return Field<string>(this, "TextStyle"); }
            }
        }

        /// <summary>
        /// Row of the MunicipalCodes table: Category, Code and Name, all text.
        /// </summary>
        public class MunicipalCodesRow : DataRow
        {
            internal MunicipalCodesRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string Category
            {
                get { return Field<string>(this, "Category"); }
            }

            public string Code
            {
                get { return Field<string>(this, "Code"); }
            }

            public string Name
            {
                get { return Field<string>(this, "Name"); }
            }
        }
    }
}
