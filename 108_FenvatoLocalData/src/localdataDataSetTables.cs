/*
 * Declares the typed tables of localdataDataSet: one field, one read-only property and one nested
 * class per table. Each nested class subclasses LocalDataTable and passes only its table name to
 * the base constructor. The constructor fills the fields by running InitClass inside BeginInit and
 * EndInit, and the properties then hand back those same instances without creating anything. Only
 * hotel_relationshipDataTable and hotelsDataTable go further: they cache DataColumn references by
 * name through an InitVars override that their constructors call after the base has run. Four more
 * tables and two DataRelation fields are held privately beside the per-table ones.
 */
using System.Data;

namespace Fenvato.LocalData {

    /// <summary>The typed tables of localdataDataSet; each takes its columns from localdataDataSet.xsd.</summary>
    public partial class localdataDataSet {

        /// <summary>
        /// Fields carry the table name behind a "table" prefix, with the name's case untouched
        /// (tableairlines, tableAltCarVend). They are listed in case-insensitive order, each name
        /// followed by its _bu partner where one exists.
        /// </summary>
        private airlinesDataTable tableairlines;
        private airlines_buDataTable tableairlines_bu;
        private AltCarVendDataTable tableAltCarVend;
        private AltCarVend_buDataTable tableAltCarVend_bu;
        private CarVendDataTable tableCarVend;
        private CarVend_buDataTable tableCarVend_bu;
        private citiesDataTable tablecities;
        private cities_buDataTable tablecities_bu;
        private code_lengthsDataTable tablecode_lengths;
        private code_lengths_buDataTable tablecode_lengths_bu;
        private countriesDataTable tablecountries;
        private countries_buDataTable tablecountries_bu;
        private credit_cardsDataTable tablecredit_cards;
        private credit_cards_buDataTable tablecredit_cards_bu;
        private currenciesDataTable tablecurrencies;
        private currencies_buDataTable tablecurrencies_bu;
        private fare_categoriesDataTable tablefare_categories;
        private fare_categories_buDataTable tablefare_categories_bu;
        private fare_categories_extraDataTable tablefare_categories_extra;
        private fare_categories_extra_buDataTable tablefare_categories_extra_bu;
        private fare_categories_extra_mappingDataTable tablefare_categories_extra_mapping;
        private fare_couponDataTable tablefare_coupon;
        private fare_coupon_buDataTable tablefare_coupon_bu;
        private hotel_relationshipDataTable tablehotel_relationship;
        private hotel_relationship_buDataTable tablehotel_relationship_bu;
        private hotelsDataTable tablehotels;
        private hotels_buDataTable tablehotels_bu;
        private logDataTable tablelog;
        private MCOInfoDataTable tableMCOInfo;
        private metadataDataTable tablemetadata;
        private miscDataTable tablemisc;
        private misc_buDataTable tablemisc_bu;
        private misc_updatesDataTable tablemisc_updates;
        private municipal_codeDataTable tablemunicipal_code;
        private passenger_type_codesDataTable tablepassenger_type_codes;
        private passenger_type_codes_buDataTable tablepassenger_type_codes_bu;
        private pic_categoriesDataTable tablepic_categories;
        private pic_categories_buDataTable tablepic_categories_bu;
        private pic_codesDataTable tablepic_codes;
        private pic_codes_buDataTable tablepic_codes_bu;
        private reference_pointsDataTable tablereference_points;
        private reference_points_buDataTable tablereference_points_bu;
        private ssr_codesDataTable tablessr_codes;
        private ssr_codes_buDataTable tablessr_codes_bu;
        private statesDataTable tablestates;
        private states_buDataTable tablestates_bu;
        private travel_portsDataTable tabletravel_ports;
        private travel_ports_buDataTable tabletravel_ports_bu;
        /// <summary>
        /// These four have no _bu partner, no TableAdapter class among the per-table adapters and
        /// no property in the list below. Only code inside localdataDataSet can use these fields
        /// directly.
        /// </summary>
        private CarVend_GetAllDataTable tableCarVend_GetAll;
        private Hotel_GetAllDataTable tableHotel_GetAll;
        private State_GetAllDataTable tableState_GetAll;
        private V_CarVendDataTable tableV_CarVend;
        /// <summary>
        /// A DataRelation ties rows of a parent table to rows of a child table through matching
        /// columns. These two fields differ only by the trailing 1, and both stay null until
        /// assigned.
        /// </summary>
        private DataRelation relationhotel_vendorshotel_relationship;
        private DataRelation relationhotel_vendorshotel_relationship1;

        /// <summary>
        /// BeginInit and EndInit come from DataSet's ISupportInitialize support. Running InitClass
        /// between them means that anything it adds to the Tables or Relations collections through
        /// their AddRange methods is completed when EndInit runs. Moving InitClass before BeginInit
        /// or after EndInit would take it out of that bracket.
        /// </summary>
        public localdataDataSet() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }

        /// <summary>
        /// Each property returns the field as it stands: the instance set during construction, or
        /// null for any table that was not assigned. The property name drops the "table" prefix and
        /// matches the table name exactly.
        /// </summary>
        public AltCarVendDataTable AltCarVend => this.tableAltCarVend;
        public AltCarVend_buDataTable AltCarVend_bu => this.tableAltCarVend_bu;
        public CarVendDataTable CarVend => this.tableCarVend;
        public CarVend_buDataTable CarVend_bu => this.tableCarVend_bu;
        public MCOInfoDataTable MCOInfo => this.tableMCOInfo;
        /// <summary>
        /// Properties run in ordinal order with capitals first, which is why AltCarVend, CarVend
        /// and MCOInfo come before airlines. The fields above interleave them instead.
        /// </summary>
        public airlinesDataTable airlines => this.tableairlines;
        public airlines_buDataTable airlines_bu => this.tableairlines_bu;
        public citiesDataTable cities => this.tablecities;
        public cities_buDataTable cities_bu => this.tablecities_bu;
        public code_lengthsDataTable code_lengths => this.tablecode_lengths;
        public code_lengths_buDataTable code_lengths_bu => this.tablecode_lengths_bu;
        public countriesDataTable countries => this.tablecountries;
        public countries_buDataTable countries_bu => this.tablecountries_bu;
        public credit_cardsDataTable credit_cards => this.tablecredit_cards;
        public credit_cards_buDataTable credit_cards_bu => this.tablecredit_cards_bu;
        public currenciesDataTable currencies => this.tablecurrencies;
        public currencies_buDataTable currencies_bu => this.tablecurrencies_bu;
        public fare_categoriesDataTable fare_categories => this.tablefare_categories;
        public fare_categories_buDataTable fare_categories_bu => this.tablefare_categories_bu;
        public fare_categories_extraDataTable fare_categories_extra => this.tablefare_categories_extra;
        public fare_categories_extra_buDataTable fare_categories_extra_bu => this.tablefare_categories_extra_bu;
        public fare_categories_extra_mappingDataTable fare_categories_extra_mapping => this.tablefare_categories_extra_mapping;
        public fare_couponDataTable fare_coupon => this.tablefare_coupon;
        public fare_coupon_buDataTable fare_coupon_bu => this.tablefare_coupon_bu;
        public hotel_relationshipDataTable hotel_relationship => this.tablehotel_relationship;
        public hotel_relationship_buDataTable hotel_relationship_bu => this.tablehotel_relationship_bu;
        public hotelsDataTable hotels => this.tablehotels;
        public hotels_buDataTable hotels_bu => this.tablehotels_bu;
        public logDataTable log => this.tablelog;
        public metadataDataTable metadata => this.tablemetadata;
        public miscDataTable misc => this.tablemisc;
        public misc_buDataTable misc_bu => this.tablemisc_bu;
        public misc_updatesDataTable misc_updates => this.tablemisc_updates;
        public municipal_codeDataTable municipal_code => this.tablemunicipal_code;
        public passenger_type_codesDataTable passenger_type_codes => this.tablepassenger_type_codes;
        public passenger_type_codes_buDataTable passenger_type_codes_bu => this.tablepassenger_type_codes_bu;
        public pic_categoriesDataTable pic_categories => this.tablepic_categories;
        public pic_categories_buDataTable pic_categories_bu => this.tablepic_categories_bu;
        public pic_codesDataTable pic_codes => this.tablepic_codes;
        public pic_codes_buDataTable pic_codes_bu => this.tablepic_codes_bu;
        public reference_pointsDataTable reference_points => this.tablereference_points;
        public reference_points_buDataTable reference_points_bu => this.tablereference_points_bu;
        public ssr_codesDataTable ssr_codes => this.tablessr_codes;
        public ssr_codes_buDataTable ssr_codes_bu => this.tablessr_codes_bu;
        public statesDataTable states => this.tablestates;
        public states_buDataTable states_bu => this.tablestates_bu;
        public travel_portsDataTable travel_ports => this.tabletravel_ports;
        public travel_ports_buDataTable travel_ports_bu => this.tabletravel_ports_bu;

        /// <summary>
        /// Each nested class only hands its table name to LocalDataTable and adds no columns or
        /// members of its own, so the table's whole shape comes from the base.
        /// </summary>
        public class airlinesDataTable : LocalDataTable { public airlinesDataTable() : base("airlines") { } }
        public class airlines_buDataTable : LocalDataTable { public airlines_buDataTable() : base("airlines_bu") { } }
        public class AltCarVendDataTable : LocalDataTable { public AltCarVendDataTable() : base("AltCarVend") { } }
        public class AltCarVend_buDataTable : LocalDataTable { public AltCarVend_buDataTable() : base("AltCarVend_bu") { } }
        public class CarVendDataTable : LocalDataTable { public CarVendDataTable() : base("CarVend") { } }
        public class CarVend_buDataTable : LocalDataTable { public CarVend_buDataTable() : base("CarVend_bu") { } }
        public class citiesDataTable : LocalDataTable { public citiesDataTable() : base("cities") { } }
        public class cities_buDataTable : LocalDataTable { public cities_buDataTable() : base("cities_bu") { } }
        public class code_lengthsDataTable : LocalDataTable { public code_lengthsDataTable() : base("code_lengths") { } }
        public class code_lengths_buDataTable : LocalDataTable { public code_lengths_buDataTable() : base("code_lengths_bu") { } }
        public class countriesDataTable : LocalDataTable { public countriesDataTable() : base("countries") { } }
        public class countries_buDataTable : LocalDataTable { public countries_buDataTable() : base("countries_bu") { } }
        public class credit_cardsDataTable : LocalDataTable { public credit_cardsDataTable() : base("credit_cards") { } }
        public class credit_cards_buDataTable : LocalDataTable { public credit_cards_buDataTable() : base("credit_cards_bu") { } }
        public class currenciesDataTable : LocalDataTable { public currenciesDataTable() : base("currencies") { } }
        public class currencies_buDataTable : LocalDataTable { public currencies_buDataTable() : base("currencies_bu") { } }
        public class fare_categoriesDataTable : LocalDataTable { public fare_categoriesDataTable() : base("fare_categories") { } }
        public class fare_categories_buDataTable : LocalDataTable { public fare_categories_buDataTable() : base("fare_categories_bu") { } }
        public class fare_categories_extraDataTable : LocalDataTable { public fare_categories_extraDataTable() : base("fare_categories_extra") { } }
        public class fare_categories_extra_buDataTable : LocalDataTable { public fare_categories_extra_buDataTable() : base("fare_categories_extra_bu") { } }
        public class fare_categories_extra_mappingDataTable : LocalDataTable { public fare_categories_extra_mappingDataTable() : base("fare_categories_extra_mapping") { } }
        public class fare_couponDataTable : LocalDataTable { public fare_couponDataTable() : base("fare_coupon") { } }
        public class fare_coupon_buDataTable : LocalDataTable { public fare_coupon_buDataTable() : base("fare_coupon_bu") { } }
        public class hotel_relationshipDataTable : LocalDataTable {
            /// <summary>
            /// InitVars runs in the constructor body, after base("hotel_relationship") has
            /// finished, so the column lookups see whatever columns the base constructor set up.
            /// </summary>
            public hotel_relationshipDataTable() : base("hotel_relationship") { this.InitVars(); }
            /// <summary>
            /// Holds a cached reference to the SuperChain column, exposed through SuperChainColumn
            /// so callers can index rows by DataColumn instead of repeating the name string.
            /// </summary>
            private DataColumn columnSuperChain;
            public DataColumn SuperChainColumn => this.columnSuperChain;
            private DataColumn columnSubChain;
            public DataColumn SubChainColumn => this.columnSubChain;
            /// <summary>
            /// Overrides an overridable internal member of LocalDataTable, so only this assembly
            /// can call it. Calling it again re-reads both columns and refreshes the cached
            /// references.
            /// </summary>
            internal override void InitVars() {
                // The string indexer of DataColumnCollection returns null when no column has that
                // name. A missing SuperChain or SubChain column therefore leaves the field and its
                // property null rather than throwing here.
                this.columnSuperChain = this.Columns["SuperChain"];
                this.columnSubChain = this.Columns["SubChain"];
            }
        }
        /// <summary>
        /// The _bu partner does not override InitVars, so it offers no SuperChainColumn or
        /// SubChainColumn shortcuts; its columns are read through Columns by name.
        /// </summary>
        public class hotel_relationship_buDataTable : LocalDataTable { public hotel_relationship_buDataTable() : base("hotel_relationship_bu") { } }
        public class hotelsDataTable : LocalDataTable {
            /// <summary>
            /// Follows the same order as hotel_relationshipDataTable: the base constructor first,
            /// then InitVars.
            /// </summary>
            public hotelsDataTable() : base("hotels") { this.InitVars(); }
            /// <summary>
            /// Only Code is cached; every other hotels column is reached through Columns by name.
            /// </summary>
            private DataColumn columnCode;
            public DataColumn CodeColumn => this.columnCode;
            internal override void InitVars() {
                // Stays null if the table has no column named Code, because the indexer does not
                // throw for an unknown name.
                this.columnCode = this.Columns["Code"];
            }
        }
        /// <summary>
        /// Like hotel_relationship_buDataTable, this _bu table caches no columns.
        /// </summary>
        public class hotels_buDataTable : LocalDataTable { public hotels_buDataTable() : base("hotels_bu") { } }
        /// <summary>
        /// log, MCOInfo and metadata map to single tables with no _bu class, matching the adapters.
        /// </summary>
        public class logDataTable : LocalDataTable { public logDataTable() : base("log") { } }
        public class MCOInfoDataTable : LocalDataTable { public MCOInfoDataTable() : base("MCOInfo") { } }
        public class metadataDataTable : LocalDataTable { public metadataDataTable() : base("metadata") { } }
        public class miscDataTable : LocalDataTable { public miscDataTable() : base("misc") { } }
        public class misc_buDataTable : LocalDataTable { public misc_buDataTable() : base("misc_bu") { } }
        public class misc_updatesDataTable : LocalDataTable { public misc_updatesDataTable() : base("misc_updates") { } }
        public class municipal_codeDataTable : LocalDataTable { public municipal_codeDataTable() : base("municipal_code") { } }
        public class passenger_type_codesDataTable : LocalDataTable { public passenger_type_codesDataTable() : base("passenger_type_codes") { } }
        public class passenger_type_codes_buDataTable : LocalDataTable { public passenger_type_codes_buDataTable() : base("passenger_type_codes_bu") { } }
        public class pic_categoriesDataTable : LocalDataTable { public pic_categoriesDataTable() : base("pic_categories") { } }
        public class pic_categories_buDataTable : LocalDataTable { public pic_categories_buDataTable() : base("pic_categories_bu") { } }
        public class pic_codesDataTable : LocalDataTable { public pic_codesDataTable() : base("pic_codes") { } }
        public class pic_codes_buDataTable : LocalDataTable { public pic_codes_buDataTable() : base("pic_codes_bu") { } }
        public class reference_pointsDataTable : LocalDataTable { public reference_pointsDataTable() : base("reference_points") { } }
        public class reference_points_buDataTable : LocalDataTable { public reference_points_buDataTable() : base("reference_points_bu") { } }
        public class ssr_codesDataTable : LocalDataTable { public ssr_codesDataTable() : base("ssr_codes") { } }
        public class ssr_codes_buDataTable : LocalDataTable { public ssr_codes_buDataTable() : base("ssr_codes_bu") { } }
        public class statesDataTable : LocalDataTable { public statesDataTable() : base("states") { } }
        public class states_buDataTable : LocalDataTable { public states_buDataTable() : base("states_bu") { } }
        public class travel_portsDataTable : LocalDataTable { public travel_portsDataTable() : base("travel_ports") { } }
        public class travel_ports_buDataTable : LocalDataTable { public travel_ports_buDataTable() : base("travel_ports_bu") { } }
        /// <summary>
        /// The four classes for the privately held tables follow the same pattern, passing
        /// CarVend_GetAll, Hotel_GetAll, State_GetAll and V_CarVend as their names.
        /// </summary>
        public class CarVend_GetAllDataTable : LocalDataTable { public CarVend_GetAllDataTable() : base("CarVend_GetAll") { } }
        public class Hotel_GetAllDataTable : LocalDataTable { public Hotel_GetAllDataTable() : base("Hotel_GetAll") { } }
        public class State_GetAllDataTable : LocalDataTable { public State_GetAllDataTable() : base("State_GetAll") { } }
        public class V_CarVendDataTable : LocalDataTable { public V_CarVendDataTable() : base("V_CarVend") { } }
    }
}
