/*
 * Binds each table of the local database to its own adapter class and gathers one field per
 * adapter, plus a backup flag and a connection, in TableAdapterManager. Every adapter is a
 * one-line subclass of LocalTableAdapter whose only content is the table name string it passes to
 * the base constructor. Reading and writing therefore work the same way for every table and differ
 * only by that name. Most tables come in pairs: a name and the same name with _bu. The manager's
 * fields follow the adapter list one for one and in the same order.
 */
namespace Fenvato.LocalData.localdataDataSetTableAdapters {

    // One adapter per table of the local database; each reads and writes the table of its name.
    public class airlinesTableAdapter : LocalTableAdapter { public airlinesTableAdapter() : base("airlines") { } }
    /// <summary>
    /// The string passed to base is the only place the class names its table, so renaming a table
    /// means changing only this literal. The class name and the string stay identical, including
    /// the _bu suffix and the case of every letter.
    /// </summary>
    public class airlines_buTableAdapter : LocalTableAdapter { public airlines_buTableAdapter() : base("airlines_bu") { } }
    /// <summary>
    /// Classes are listed in case-insensitive alphabetical order, which puts AltCarVend between
    /// airlines_bu and CarVend. The manager's fields repeat that order, so adding a new adapter in
    /// its alphabetical place keeps the two lists easy to compare.
    /// </summary>
    public class AltCarVendTableAdapter : LocalTableAdapter { public AltCarVendTableAdapter() : base("AltCarVend") { } }
    public class AltCarVend_buTableAdapter : LocalTableAdapter { public AltCarVend_buTableAdapter() : base("AltCarVend_bu") { } }
    public class CarVendTableAdapter : LocalTableAdapter { public CarVendTableAdapter() : base("CarVend") { } }
    public class CarVend_buTableAdapter : LocalTableAdapter { public CarVend_buTableAdapter() : base("CarVend_bu") { } }
    public class citiesTableAdapter : LocalTableAdapter { public citiesTableAdapter() : base("cities") { } }
    public class cities_buTableAdapter : LocalTableAdapter { public cities_buTableAdapter() : base("cities_bu") { } }
    public class code_lengthsTableAdapter : LocalTableAdapter { public code_lengthsTableAdapter() : base("code_lengths") { } }
    public class code_lengths_buTableAdapter : LocalTableAdapter { public code_lengths_buTableAdapter() : base("code_lengths_bu") { } }
    public class countriesTableAdapter : LocalTableAdapter { public countriesTableAdapter() : base("countries") { } }
    public class countries_buTableAdapter : LocalTableAdapter { public countries_buTableAdapter() : base("countries_bu") { } }
    public class credit_cardsTableAdapter : LocalTableAdapter { public credit_cardsTableAdapter() : base("credit_cards") { } }
    public class credit_cards_buTableAdapter : LocalTableAdapter { public credit_cards_buTableAdapter() : base("credit_cards_bu") { } }
    public class currenciesTableAdapter : LocalTableAdapter { public currenciesTableAdapter() : base("currencies") { } }
    public class currencies_buTableAdapter : LocalTableAdapter { public currencies_buTableAdapter() : base("currencies_bu") { } }
    public class fare_categoriesTableAdapter : LocalTableAdapter { public fare_categoriesTableAdapter() : base("fare_categories") { } }
    public class fare_categories_buTableAdapter : LocalTableAdapter { public fare_categories_buTableAdapter() : base("fare_categories_bu") { } }
    public class fare_categories_extraTableAdapter : LocalTableAdapter { public fare_categories_extraTableAdapter() : base("fare_categories_extra") { } }
    public class fare_categories_extra_buTableAdapter : LocalTableAdapter { public fare_categories_extra_buTableAdapter() : base("fare_categories_extra_bu") { } }
    /// <summary>
    /// fare_categories_extra_mapping has no _bu partner, unlike fare_categories and
    /// fare_categories_extra just above it.
    /// </summary>
    public class fare_categories_extra_mappingTableAdapter : LocalTableAdapter { public fare_categories_extra_mappingTableAdapter() : base("fare_categories_extra_mapping") { } }
    public class fare_couponTableAdapter : LocalTableAdapter { public fare_couponTableAdapter() : base("fare_coupon") { } }
    public class fare_coupon_buTableAdapter : LocalTableAdapter { public fare_coupon_buTableAdapter() : base("fare_coupon_bu") { } }
    public class hotel_relationshipTableAdapter : LocalTableAdapter { public hotel_relationshipTableAdapter() : base("hotel_relationship") { } }
    public class hotel_relationship_buTableAdapter : LocalTableAdapter { public hotel_relationship_buTableAdapter() : base("hotel_relationship_bu") { } }
    public class hotelsTableAdapter : LocalTableAdapter { public hotelsTableAdapter() : base("hotels") { } }
    public class hotels_buTableAdapter : LocalTableAdapter { public hotels_buTableAdapter() : base("hotels_bu") { } }
    /// <summary>
    /// log, MCOInfo and metadata stand alone with no _bu class, as do misc_updates and
    /// municipal_code further down.
    /// </summary>
    public class logTableAdapter : LocalTableAdapter { public logTableAdapter() : base("log") { } }
    public class MCOInfoTableAdapter : LocalTableAdapter { public MCOInfoTableAdapter() : base("MCOInfo") { } }
    public class metadataTableAdapter : LocalTableAdapter { public metadataTableAdapter() : base("metadata") { } }
    public class miscTableAdapter : LocalTableAdapter { public miscTableAdapter() : base("misc") { } }
    public class misc_buTableAdapter : LocalTableAdapter { public misc_buTableAdapter() : base("misc_bu") { } }
    /// <summary>
    /// misc_updates sits next to misc and misc_bu only because of its name; it passes its own table
    /// name and shares no code with them.
    /// </summary>
    public class misc_updatesTableAdapter : LocalTableAdapter { public misc_updatesTableAdapter() : base("misc_updates") { } }
    public class municipal_codeTableAdapter : LocalTableAdapter { public municipal_codeTableAdapter() : base("municipal_code") { } }
    public class passenger_type_codesTableAdapter : LocalTableAdapter { public passenger_type_codesTableAdapter() : base("passenger_type_codes") { } }
    public class passenger_type_codes_buTableAdapter : LocalTableAdapter { public passenger_type_codes_buTableAdapter() : base("passenger_type_codes_bu") { } }
    public class pic_categoriesTableAdapter : LocalTableAdapter { public pic_categoriesTableAdapter() : base("pic_categories") { } }
    public class pic_categories_buTableAdapter : LocalTableAdapter { public pic_categories_buTableAdapter() : base("pic_categories_bu") { } }
    public class pic_codesTableAdapter : LocalTableAdapter { public pic_codesTableAdapter() : base("pic_codes") { } }
    public class pic_codes_buTableAdapter : LocalTableAdapter { public pic_codes_buTableAdapter() : base("pic_codes_bu") { } }
    public class reference_pointsTableAdapter : LocalTableAdapter { public reference_pointsTableAdapter() : base("reference_points") { } }
    public class reference_points_buTableAdapter : LocalTableAdapter { public reference_points_buTableAdapter() : base("reference_points_bu") { } }
    public class ssr_codesTableAdapter : LocalTableAdapter { public ssr_codesTableAdapter() : base("ssr_codes") { } }
    public class ssr_codes_buTableAdapter : LocalTableAdapter { public ssr_codes_buTableAdapter() : base("ssr_codes_bu") { } }
    public class statesTableAdapter : LocalTableAdapter { public statesTableAdapter() : base("states") { } }
    public class states_buTableAdapter : LocalTableAdapter { public states_buTableAdapter() : base("states_bu") { } }
    public class travel_portsTableAdapter : LocalTableAdapter { public travel_portsTableAdapter() : base("travel_ports") { } }
    public class travel_ports_buTableAdapter : LocalTableAdapter { public travel_ports_buTableAdapter() : base("travel_ports_bu") { } }

    public partial class TableAdapterManager {
        /// <summary>
        /// Each field has the exact adapter type rather than LocalTableAdapter, so it accepts only
        /// the adapter for its own table; a CarVendTableAdapter cannot be stored in
        /// _carVend_buTableAdapter by mistake. As reference fields, all of them start null until
        /// something assigns them.
        /// </summary>
        private airlinesTableAdapter _airlinesTableAdapter;
        private airlines_buTableAdapter _airlines_buTableAdapter;
        /// <summary>
        /// Field names are an underscore followed by the class name with only its first letter
        /// lowered. AltCarVendTableAdapter becomes _altCarVendTableAdapter, while names that
        /// already start lowercase, such as airlinesTableAdapter, are kept as they are.
        /// </summary>
        private AltCarVendTableAdapter _altCarVendTableAdapter;
        private AltCarVend_buTableAdapter _altCarVend_buTableAdapter;
        private CarVendTableAdapter _carVendTableAdapter;
        private CarVend_buTableAdapter _carVend_buTableAdapter;
        private citiesTableAdapter _citiesTableAdapter;
        private cities_buTableAdapter _cities_buTableAdapter;
        private code_lengthsTableAdapter _code_lengthsTableAdapter;
        private code_lengths_buTableAdapter _code_lengths_buTableAdapter;
        private countriesTableAdapter _countriesTableAdapter;
        private countries_buTableAdapter _countries_buTableAdapter;
        private credit_cardsTableAdapter _credit_cardsTableAdapter;
        private credit_cards_buTableAdapter _credit_cards_buTableAdapter;
        private currenciesTableAdapter _currenciesTableAdapter;
        private currencies_buTableAdapter _currencies_buTableAdapter;
        private fare_categoriesTableAdapter _fare_categoriesTableAdapter;
        private fare_categories_buTableAdapter _fare_categories_buTableAdapter;
        private fare_categories_extraTableAdapter _fare_categories_extraTableAdapter;
        private fare_categories_extra_buTableAdapter _fare_categories_extra_buTableAdapter;
        private fare_categories_extra_mappingTableAdapter _fare_categories_extra_mappingTableAdapter;
        private fare_couponTableAdapter _fare_couponTableAdapter;
        private fare_coupon_buTableAdapter _fare_coupon_buTableAdapter;
        private hotel_relationshipTableAdapter _hotel_relationshipTableAdapter;
        private hotel_relationship_buTableAdapter _hotel_relationship_buTableAdapter;
        private hotelsTableAdapter _hotelsTableAdapter;
        private hotels_buTableAdapter _hotels_buTableAdapter;
        private logTableAdapter _logTableAdapter;
        /// <summary>
        /// The same rule lowers only the M of MCOInfoTableAdapter, giving _mCOInfoTableAdapter
        /// rather than _mcoInfoTableAdapter.
        /// </summary>
        private MCOInfoTableAdapter _mCOInfoTableAdapter;
        private metadataTableAdapter _metadataTableAdapter;
        private miscTableAdapter _miscTableAdapter;
        private misc_buTableAdapter _misc_buTableAdapter;
        private misc_updatesTableAdapter _misc_updatesTableAdapter;
        private municipal_codeTableAdapter _municipal_codeTableAdapter;
        private passenger_type_codesTableAdapter _passenger_type_codesTableAdapter;
        private passenger_type_codes_buTableAdapter _passenger_type_codes_buTableAdapter;
        private pic_categoriesTableAdapter _pic_categoriesTableAdapter;
        private pic_categories_buTableAdapter _pic_categories_buTableAdapter;
        private pic_codesTableAdapter _pic_codesTableAdapter;
        private pic_codes_buTableAdapter _pic_codes_buTableAdapter;
        private reference_pointsTableAdapter _reference_pointsTableAdapter;
        private reference_points_buTableAdapter _reference_points_buTableAdapter;
        private ssr_codesTableAdapter _ssr_codesTableAdapter;
        private ssr_codes_buTableAdapter _ssr_codes_buTableAdapter;
        private statesTableAdapter _statesTableAdapter;
        private states_buTableAdapter _states_buTableAdapter;
        private travel_portsTableAdapter _travel_portsTableAdapter;
        private travel_ports_buTableAdapter _travel_ports_buTableAdapter;
        /// <summary>
        /// Being a bool field, it starts false until set. Apart from the connection, it is the only
        /// setting the manager holds that is not an adapter.
        /// </summary>
        private bool _backupDataSetBeforeUpdate;
        /// <summary>
        /// The field is typed as the System.Data.IDbConnection interface, so it can hold a
        /// connection from any ADO.NET provider, and it is null until assigned. The global:: prefix
        /// stops the name from resolving to a type inside the Fenvato namespaces.
        /// </summary>
        private global::System.Data.IDbConnection _connection;
    }
}
