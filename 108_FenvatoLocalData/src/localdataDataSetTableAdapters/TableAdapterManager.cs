/*
 * Tracks a fixed set of table adapter references, one backing field each, and reports on them.
 * Each public adapter property is a plain get/set over its field, with no checks and no side
 * effects. The Connection getter and the TableAdapterInstanceCount getter both read those same
 * fields, so assigning or clearing an adapter changes what both report. Connection gives back an
 * explicitly assigned connection if there is one. Otherwise it gives the connection of the first
 * adapter, in a fixed order, that has one, or null. TableAdapterInstanceCount counts how many
 * adapter fields are currently non-null.
 */
namespace Fenvato.LocalData.localdataDataSetTableAdapters {
    
    
    public partial class TableAdapterManager : global::System.ComponentModel.Component {

        /// <summary>
        /// Holds the reference_points adapter. The Editor attribute names a design-time property
        /// editor, so a designer property grid can pick the adapter; at run time the setter only
        /// stores the value. Null is accepted and takes this adapter out of both the connection
        /// search and the instance count. In the Connection search this adapter is 41st of 48, so
        /// its connection is used only when no explicit connection is set and none of the 40
        /// adapters checked before it has a non-null connection.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.EditorAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Micros" +
            "oft.VSDesigner, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3" +
            "a", "System.Drawing.Design.UITypeEditor")]
        public reference_pointsTableAdapter reference_pointsTableAdapter {
            get {
                // Returns the stored reference, which may be null if nothing was assigned.
                return this._reference_pointsTableAdapter;
            }
            set {
                // Overwrites any earlier adapter without disposing it or copying its settings; the
                // replaced adapter is no longer reachable through this manager.
                this._reference_pointsTableAdapter = value;
            }
        }
        
        /// <summary>
        /// Holds the reference_points_bu adapter and sits 42nd in the Connection search, directly
        /// after reference_points. If both are assigned and both have connections, reference_points
        /// wins. If reference_points is null, or has a null connection, this adapter's connection
        /// is used instead, provided no explicit connection is set.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.EditorAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Micros" +
            "oft.VSDesigner, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3" +
            "a", "System.Drawing.Design.UITypeEditor")]
        public reference_points_buTableAdapter reference_points_buTableAdapter {
            get {
                // Returns the stored reference unchanged; null means the adapter is not registered
                // with this manager.
                return this._reference_points_buTableAdapter;
            }
            set {
                // Stores the reference as given. A non-null value adds one to
                // TableAdapterInstanceCount, whether or not its Connection has been set.
                this._reference_points_buTableAdapter = value;
            }
        }
        
        /// <summary>
        /// Holds the ssr_codes adapter, 43rd in the Connection search order. As with the other
        /// adapter properties, assigning it has no effect on Connection when an explicit connection
        /// has been set through the Connection setter.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.EditorAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Micros" +
            "oft.VSDesigner, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3" +
            "a", "System.Drawing.Design.UITypeEditor")]
        public ssr_codesTableAdapter ssr_codesTableAdapter {
            get {
                // Null when unassigned; the Connection getter checks for null before it reads the
                // adapter's connection.
                return this._ssr_codesTableAdapter;
            }
            set {
                // Setting null is how an adapter is removed: both the connection search and the
                // count skip null fields.
                this._ssr_codesTableAdapter = value;
            }
        }
        
        /// <summary>
        /// Holds the ssr_codes_bu adapter, 44th in the Connection search. Its connection is used
        /// only when every adapter checked earlier is null or has a null connection.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.EditorAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Micros" +
            "oft.VSDesigner, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3" +
            "a", "System.Drawing.Design.UITypeEditor")]
        public ssr_codes_buTableAdapter ssr_codes_buTableAdapter {
            get {
                // Returns the stored reference with no fallback or lazy creation.
                return this._ssr_codes_buTableAdapter;
            }
            set {
                // Stores the reference without checking that its connection matches the one the
                // manager reports.
                this._ssr_codes_buTableAdapter = value;
            }
        }
        
        /// <summary>
        /// Holds the states adapter, 45th in the Connection search order. For example, if only
        /// states and travel_ports are assigned and both have connections, the getter returns the
        /// states connection, because states is checked first.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.EditorAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Micros" +
            "oft.VSDesigner, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3" +
            "a", "System.Drawing.Design.UITypeEditor")]
        public statesTableAdapter statesTableAdapter {
            get {
                // Returns the stored reference, or null if none was assigned.
                return this._statesTableAdapter;
            }
            set {
                // Stores the reference; the next read of Connection or TableAdapterInstanceCount
                // sees the change at once, since neither caches a result.
                this._statesTableAdapter = value;
            }
        }
        
        /// <summary>
        /// Holds the states_bu adapter, 46th in the Connection search, directly after states. It is
        /// counted separately from states, so assigning both adds two to TableAdapterInstanceCount.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.EditorAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Micros" +
            "oft.VSDesigner, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3" +
            "a", "System.Drawing.Design.UITypeEditor")]
        public states_buTableAdapter states_buTableAdapter {
            get {
                // Returns the stored reference as is.
                return this._states_buTableAdapter;
            }
            set {
                // Stores the reference; assigning the same adapter that is already held changes
                // nothing.
                this._states_buTableAdapter = value;
            }
        }
        
        /// <summary>
        /// Holds the travel_ports adapter, 47th in the Connection search. Only travel_ports_bu is
        /// checked after it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.EditorAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Micros" +
            "oft.VSDesigner, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3" +
            "a", "System.Drawing.Design.UITypeEditor")]
        public travel_portsTableAdapter travel_portsTableAdapter {
            get {
                // Returns the stored reference, possibly null.
                return this._travel_portsTableAdapter;
            }
            set {
                // Stores the reference with no validation.
                this._travel_portsTableAdapter = value;
            }
        }
        
        /// <summary>
        /// Holds the travel_ports_bu adapter, the 48th and last adapter in the Connection search.
        /// Its connection is reported only when no explicit connection is set and every other
        /// adapter is null or has a null connection.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.EditorAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Micros" +
            "oft.VSDesigner, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3" +
            "a", "System.Drawing.Design.UITypeEditor")]
        public travel_ports_buTableAdapter travel_ports_buTableAdapter {
            get {
                // Returns the stored reference, possibly null.
                return this._travel_ports_buTableAdapter;
            }
            set {
                // Stores the reference; as the last adapter checked, it serves as the final
                // fallback for Connection.
                this._travel_ports_buTableAdapter = value;
            }
        }
        
        /// <summary>
        /// A plain boolean flag kept in its own field. Reading or writing it has no effect on the
        /// Connection result or on TableAdapterInstanceCount.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public bool BackupDataSetBeforeUpdate {
            get {
                // Returns the stored flag; a bool field defaults to false until something sets it.
                return this._backupDataSetBeforeUpdate;
            }
            set {
                // Stores the flag with no further action.
                this._backupDataSetBeforeUpdate = value;
            }
        }
        
        /// <summary>
        /// Reports the connection shared across the adapters. Browsable(false) keeps it out of a
        /// designer property grid. The getter works in three tiers: an explicitly assigned
        /// connection, then the first adapter connection found in a fixed order, then null. It
        /// recomputes the answer on every read.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.IDbConnection Connection {
            get {
                // An explicitly assigned connection always wins, even if the adapters hold
                // different connections. No adapter is consulted in that case.
                if ((this._connection != null)) {
                    return this._connection;
                }
                // The search walks the adapter fields in a fixed order, each base table before its
                // _bu counterpart, and checks both the field and its Connection for null. An
                // assigned adapter with no connection is skipped rather than ending the search.
                // For example, if airlines is assigned with a null connection and airlines_bu has
                // one, the airlines_bu connection is returned.
                if (((this._airlinesTableAdapter != null) 
                            && (this._airlinesTableAdapter.Connection != null))) {
                    // Returns on the first match, so adapters later in the order are never
                    // inspected. Reordering these checks would change which connection is reported
                    // when adapters disagree.
                    return this._airlinesTableAdapter.Connection;
                }
                if (((this._airlines_buTableAdapter != null) 
                            && (this._airlines_buTableAdapter.Connection != null))) {
                    return this._airlines_buTableAdapter.Connection;
                }
                if (((this._altCarVendTableAdapter != null) 
                            && (this._altCarVendTableAdapter.Connection != null))) {
                    return this._altCarVendTableAdapter.Connection;
                }
                if (((this._altCarVend_buTableAdapter != null) 
                            && (this._altCarVend_buTableAdapter.Connection != null))) {
                    return this._altCarVend_buTableAdapter.Connection;
                }
                if (((this._carVendTableAdapter != null) 
                            && (this._carVendTableAdapter.Connection != null))) {
                    return this._carVendTableAdapter.Connection;
                }
                if (((this._carVend_buTableAdapter != null) 
                            && (this._carVend_buTableAdapter.Connection != null))) {
                    return this._carVend_buTableAdapter.Connection;
                }
                if (((this._citiesTableAdapter != null) 
                            && (this._citiesTableAdapter.Connection != null))) {
                    return this._citiesTableAdapter.Connection;
                }
                if (((this._cities_buTableAdapter != null) 
                            && (this._cities_buTableAdapter.Connection != null))) {
                    return this._cities_buTableAdapter.Connection;
                }
                if (((this._code_lengthsTableAdapter != null) 
                            && (this._code_lengthsTableAdapter.Connection != null))) {
                    return this._code_lengthsTableAdapter.Connection;
                }
                if (((this._code_lengths_buTableAdapter != null) 
                            && (this._code_lengths_buTableAdapter.Connection != null))) {
                    return this._code_lengths_buTableAdapter.Connection;
                }
                if (((this._countriesTableAdapter != null) 
                            && (this._countriesTableAdapter.Connection != null))) {
                    return this._countriesTableAdapter.Connection;
                }
                if (((this._countries_buTableAdapter != null) 
                            && (this._countries_buTableAdapter.Connection != null))) {
                    return this._countries_buTableAdapter.Connection;
                }
                if (((this._credit_cardsTableAdapter != null) 
                            && (this._credit_cardsTableAdapter.Connection != null))) {
                    return this._credit_cardsTableAdapter.Connection;
                }
                if (((this._credit_cards_buTableAdapter != null) 
                            && (this._credit_cards_buTableAdapter.Connection != null))) {
                    return this._credit_cards_buTableAdapter.Connection;
                }
                if (((this._currenciesTableAdapter != null) 
                            && (this._currenciesTableAdapter.Connection != null))) {
                    return this._currenciesTableAdapter.Connection;
                }
                if (((this._currencies_buTableAdapter != null) 
                            && (this._currencies_buTableAdapter.Connection != null))) {
                    return this._currencies_buTableAdapter.Connection;
                }
                if (((this._fare_categoriesTableAdapter != null) 
                            && (this._fare_categoriesTableAdapter.Connection != null))) {
                    return this._fare_categoriesTableAdapter.Connection;
                }
                if (((this._fare_categories_buTableAdapter != null) 
                            && (this._fare_categories_buTableAdapter.Connection != null))) {
                    return this._fare_categories_buTableAdapter.Connection;
                }
                if (((this._fare_categories_extraTableAdapter != null) 
                            && (this._fare_categories_extraTableAdapter.Connection != null))) {
                    return this._fare_categories_extraTableAdapter.Connection;
                }
                if (((this._fare_categories_extra_buTableAdapter != null) 
                            && (this._fare_categories_extra_buTableAdapter.Connection != null))) {
                    return this._fare_categories_extra_buTableAdapter.Connection;
                }
                if (((this._fare_categories_extra_mappingTableAdapter != null) 
                            && (this._fare_categories_extra_mappingTableAdapter.Connection != null))) {
                    return this._fare_categories_extra_mappingTableAdapter.Connection;
                }
                if (((this._fare_couponTableAdapter != null) 
                            && (this._fare_couponTableAdapter.Connection != null))) {
                    return this._fare_couponTableAdapter.Connection;
                }
                if (((this._fare_coupon_buTableAdapter != null) 
                            && (this._fare_coupon_buTableAdapter.Connection != null))) {
                    return this._fare_coupon_buTableAdapter.Connection;
                }
                if (((this._hotel_relationshipTableAdapter != null) 
                            && (this._hotel_relationshipTableAdapter.Connection != null))) {
                    return this._hotel_relationshipTableAdapter.Connection;
                }
                if (((this._hotel_relationship_buTableAdapter != null) 
                            && (this._hotel_relationship_buTableAdapter.Connection != null))) {
                    return this._hotel_relationship_buTableAdapter.Connection;
                }
                if (((this._hotelsTableAdapter != null) 
                            && (this._hotelsTableAdapter.Connection != null))) {
                    return this._hotelsTableAdapter.Connection;
                }
                if (((this._hotels_buTableAdapter != null) 
                            && (this._hotels_buTableAdapter.Connection != null))) {
                    return this._hotels_buTableAdapter.Connection;
                }
                if (((this._logTableAdapter != null) 
                            && (this._logTableAdapter.Connection != null))) {
                    return this._logTableAdapter.Connection;
                }
                if (((this._mCOInfoTableAdapter != null) 
                            && (this._mCOInfoTableAdapter.Connection != null))) {
                    return this._mCOInfoTableAdapter.Connection;
                }
                if (((this._metadataTableAdapter != null) 
                            && (this._metadataTableAdapter.Connection != null))) {
                    return this._metadataTableAdapter.Connection;
                }
                if (((this._miscTableAdapter != null) 
                            && (this._miscTableAdapter.Connection != null))) {
                    return this._miscTableAdapter.Connection;
                }
                if (((this._misc_buTableAdapter != null) 
                            && (this._misc_buTableAdapter.Connection != null))) {
                    return this._misc_buTableAdapter.Connection;
                }
                if (((this._misc_updatesTableAdapter != null) 
                            && (this._misc_updatesTableAdapter.Connection != null))) {
                    return this._misc_updatesTableAdapter.Connection;
                }
                if (((this._municipal_codeTableAdapter != null) 
                            && (this._municipal_codeTableAdapter.Connection != null))) {
                    return this._municipal_codeTableAdapter.Connection;
                }
                if (((this._passenger_type_codesTableAdapter != null) 
                            && (this._passenger_type_codesTableAdapter.Connection != null))) {
                    return this._passenger_type_codesTableAdapter.Connection;
                }
                if (((this._passenger_type_codes_buTableAdapter != null) 
                            && (this._passenger_type_codes_buTableAdapter.Connection != null))) {
                    return this._passenger_type_codes_buTableAdapter.Connection;
                }
                if (((this._pic_categoriesTableAdapter != null) 
                            && (this._pic_categoriesTableAdapter.Connection != null))) {
                    return this._pic_categoriesTableAdapter.Connection;
                }
                if (((this._pic_categories_buTableAdapter != null) 
                            && (this._pic_categories_buTableAdapter.Connection != null))) {
                    return this._pic_categories_buTableAdapter.Connection;
                }
                if (((this._pic_codesTableAdapter != null) 
                            && (this._pic_codesTableAdapter.Connection != null))) {
                    return this._pic_codesTableAdapter.Connection;
                }
                if (((this._pic_codes_buTableAdapter != null) 
                            && (this._pic_codes_buTableAdapter.Connection != null))) {
                    return this._pic_codes_buTableAdapter.Connection;
                }
                // From here the search reaches the last eight adapters, in the same order as the
                // public properties above: reference_points, reference_points_bu, ssr_codes,
                // ssr_codes_bu, states, states_bu, travel_ports, travel_ports_bu.
                if (((this._reference_pointsTableAdapter != null) 
                            && (this._reference_pointsTableAdapter.Connection != null))) {
                    return this._reference_pointsTableAdapter.Connection;
                }
                if (((this._reference_points_buTableAdapter != null) 
                            && (this._reference_points_buTableAdapter.Connection != null))) {
                    return this._reference_points_buTableAdapter.Connection;
                }
                if (((this._ssr_codesTableAdapter != null) 
                            && (this._ssr_codesTableAdapter.Connection != null))) {
                    return this._ssr_codesTableAdapter.Connection;
                }
                if (((this._ssr_codes_buTableAdapter != null) 
                            && (this._ssr_codes_buTableAdapter.Connection != null))) {
                    return this._ssr_codes_buTableAdapter.Connection;
                }
                if (((this._statesTableAdapter != null) 
                            && (this._statesTableAdapter.Connection != null))) {
                    return this._statesTableAdapter.Connection;
                }
                if (((this._states_buTableAdapter != null) 
                            && (this._states_buTableAdapter.Connection != null))) {
                    return this._states_buTableAdapter.Connection;
                }
                if (((this._travel_portsTableAdapter != null) 
                            && (this._travel_portsTableAdapter.Connection != null))) {
                    return this._travel_portsTableAdapter.Connection;
                }
                if (((this._travel_ports_buTableAdapter != null) 
                            && (this._travel_ports_buTableAdapter.Connection != null))) {
                    return this._travel_ports_buTableAdapter.Connection;
                }
                // Reached when there is no explicit connection and no assigned adapter has a
                // connection, including when no adapters are assigned at all. Callers must be
                // ready for null.
                return null;
            }
            // Stores the explicit connection that the getter prefers over every adapter. Assigning
            // null puts the getter back into search mode. The setter only records the value and
            // does not hand it to any adapter.
            set {
                // Overwrites any earlier explicit connection without closing or disposing it.
                this._connection = value;
            }
        }
        
        /// <summary>
        /// Counts how many of the 48 adapter fields are non-null, so the result ranges from 0 to
        /// 48. Browsable(false) hides it from a designer property grid. It has no setter and is
        /// recomputed on each read from the same fields that the Connection getter searches.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Browsable(false)]
        public int TableAdapterInstanceCount {
            get {
                // Starts at zero so that a manager with no adapters assigned reports 0.
                int count = 0;
                // Each check tests only whether the field is assigned, not its connection. For
                // example, with airlines, cities and states assigned and only cities having a
                // connection, the count is 3 while Connection returns the cities connection.
                if ((this._airlinesTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._airlines_buTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._altCarVendTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._altCarVend_buTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._carVendTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._carVend_buTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._citiesTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._cities_buTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._code_lengthsTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._code_lengths_buTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._countriesTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._countries_buTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._credit_cardsTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._credit_cards_buTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._currenciesTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._currencies_buTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._fare_categoriesTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._fare_categories_buTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._fare_categories_extraTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._fare_categories_extra_buTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._fare_categories_extra_mappingTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._fare_couponTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._fare_coupon_buTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._hotel_relationshipTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._hotel_relationship_buTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._hotelsTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._hotels_buTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._logTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._mCOInfoTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._metadataTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._miscTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._misc_buTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._misc_updatesTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._municipal_codeTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._passenger_type_codesTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._passenger_type_codes_buTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._pic_categoriesTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._pic_categories_buTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._pic_codesTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._pic_codes_buTableAdapter != null)) {
                    count = (count + 1);
                }
                // The last eight checks cover reference_points through travel_ports_bu. Each base
                // adapter and its _bu counterpart are counted as separate instances.
                if ((this._reference_pointsTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._reference_points_buTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._ssr_codesTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._ssr_codes_buTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._statesTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._states_buTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._travel_portsTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._travel_ports_buTableAdapter != null)) {
                    count = (count + 1);
                }
                // Returns the total. Its upper bound of 48 is far below int range, so the
                // increments cannot overflow.
                return count;
            }
        }
    }
}
