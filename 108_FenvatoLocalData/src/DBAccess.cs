namespace Fenvato.LocalData
{
    using System;
    using System.Data;

    /// <summary>
    /// Look-ups of codes in the reference data that LocalData.LoadData has loaded: airports
    /// (travel_ports), cities, hotel chains (hotels) and coded descriptions (misc, by Category:
    /// "EQUIPMENT" for aircraft types, "SEGMENT_STATUS" for segment status codes). A code that is
    /// not found, or data that is not loaded, gives an empty string.
    /// </summary>
    public static class DBAccess
    {
        private const string EquipmentCategory = "EQUIPMENT";
        private const string SegmentStatusCategory = "SEGMENT_STATUS";

        /// <summary>Name of the airport; with includeCityName, followed by ", " and its city's name.</summary>
        public static string DecodeAirport(string airportCode, bool includeCityName)
        {
            DataRow airport = Find(Tables == null ? null : Tables.travel_ports, "Code", airportCode);
            if (airport == null)
                return string.Empty;

            string name = Text(airport, "Name");
            if (includeCityName)
            {
                string city = GetCityName(Text(airport, "CityCode"));
                if (city != string.Empty)
                    name = name + ", " + city;
            }
            return name;
        }

        /// <summary>Name of the city the airport serves.</summary>
        public static string DecodeAssociatedCity(string airportCode)
        {
            DataRow airport = Find(Tables == null ? null : Tables.travel_ports, "Code", airportCode);
            return airport == null ? string.Empty : GetCityName(Text(airport, "CityCode"));
        }

        public static string GetCityName(string cityCode)
        {
            return Text(Find(Tables == null ? null : Tables.cities, "Code", cityCode), "Name");
        }

        /// <summary>Name of the aircraft type; defaultName when the type is not known.</summary>
        public static string GetEquipmentName(string equipmentCode, string defaultName)
        {
            string name = Describe(EquipmentCategory, equipmentCode);
            return name == string.Empty ? defaultName : name;
        }

        public static string GetSegmentStatusDescription(string statusCode)
        {
            return Describe(SegmentStatusCategory, statusCode);
        }

        public static string GetVendorNameHotel(string vendorCode)
        {
            return Text(Find(Tables == null ? null : Tables.hotels, "Code", vendorCode), "Name");
        }

        private static localdataDataSet Tables
        {
            get { return LocalData.localDataSet; }
        }

        private static string Describe(string category, string code)
        {
            if (Tables == null || string.IsNullOrEmpty(code))
                return string.Empty;
            foreach (DataRow row in Tables.misc.Rows)
            {
                if (string.Equals(Text(row, "Category"), category, StringComparison.OrdinalIgnoreCase) &&
                    string.Equals(Text(row, "Code"), code.Trim(), StringComparison.OrdinalIgnoreCase))
                    return Text(row, "Description");
            }
            return string.Empty;
        }

        private static DataRow Find(DataTable table, string column, string code)
        {
            if (table == null || string.IsNullOrEmpty(code) || !table.Columns.Contains(column))
                return null;
            foreach (DataRow row in table.Rows)
            {
                if (string.Equals(Text(row, column), code.Trim(), StringComparison.OrdinalIgnoreCase))
                    return row;
            }
            return null;
        }

        private static string Text(DataRow row, string column)
        {
            if (row == null || !row.Table.Columns.Contains(column) || row.IsNull(column))
                return string.Empty;
            return Convert.ToString(row[column]).Trim();
        }
    }
}
