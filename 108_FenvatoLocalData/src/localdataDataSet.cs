#pragma warning disable 1591

namespace Fenvato.LocalData {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class localdataDataSet : global::System.Data.DataSet {
        /// <summary>
        /// Rebinds each typed table field to the table of the same name in base.Tables, then
        /// rebinds the two relation fields to their entries in base.Relations. With initTable true,
        /// each table that was found also runs its own InitVars so its column fields are refreshed;
        /// with false, only the table fields are reassigned. A name with no table gives null, which
        /// the null checks then skip. Example: if Tables holds "cities" but not "cities_bu",
        /// tablecities is bound and refreshed while tablecities_bu becomes null.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        internal void InitVars(bool initTable) {
            // The string must equal the TableName the airlines table carries when InitClass adds
            // it. Otherwise the lookup returns null and the field is overwritten with null rather
            // than keeping its previous value.
            this.tableairlines = ((airlinesDataTable)(base.Tables["airlines"]));
            // Both conditions must hold: calling InitVars through a null field would throw
            // NullReferenceException, and when initTable is false the table's own column fields
            // are deliberately left untouched.
            if ((initTable == true)) {
                if ((this.tableairlines != null)) {
                    this.tableairlines.InitVars();
                }
            }
            // The _bu table is looked up on its own, so a missing airlines table does not stop
            // airlines_bu from being bound, and the reverse holds too.
            this.tableairlines_bu = ((airlines_buDataTable)(base.Tables["airlines_bu"]));
            if ((initTable == true)) {
                if ((this.tableairlines_bu != null)) {
                    this.tableairlines_bu.InitVars();
                }
            }
            // The explicit cast means a table named "AltCarVend" that is not an
            // AltCarVendDataTable throws InvalidCastException here instead of being skipped like a
            // missing one.
            this.tableAltCarVend = ((AltCarVendDataTable)(base.Tables["AltCarVend"]));
            if ((initTable == true)) {
                if ((this.tableAltCarVend != null)) {
                    this.tableAltCarVend.InitVars();
                }
            }
            this.tableAltCarVend_bu = ((AltCarVend_buDataTable)(base.Tables["AltCarVend_bu"]));
            if ((initTable == true)) {
                if ((this.tableAltCarVend_bu != null)) {
                    this.tableAltCarVend_bu.InitVars();
                }
            }
            // CarVend_GetAll and V_CarVend further down are separate tables with their own fields,
            // so rebinding tableCarVend here leaves them untouched.
            this.tableCarVend = ((CarVendDataTable)(base.Tables["CarVend"]));
            if ((initTable == true)) {
                if ((this.tableCarVend != null)) {
                    this.tableCarVend.InitVars();
                }
            }
            this.tableCarVend_bu = ((CarVend_buDataTable)(base.Tables["CarVend_bu"]));
            if ((initTable == true)) {
                if ((this.tableCarVend_bu != null)) {
                    this.tableCarVend_bu.InitVars();
                }
            }
            // When initTable is true, the cities table's InitVars runs only after tablecities has
            // been reassigned, so it refreshes the object now in Tables rather than one bound
            // earlier.
            this.tablecities = ((citiesDataTable)(base.Tables["cities"]));
            if ((initTable == true)) {
                if ((this.tablecities != null)) {
                    this.tablecities.InitVars();
                }
            }
            this.tablecities_bu = ((cities_buDataTable)(base.Tables["cities_bu"]));
            if ((initTable == true)) {
                if ((this.tablecities_bu != null)) {
                    this.tablecities_bu.InitVars();
                }
            }
            this.tablecode_lengths = ((code_lengthsDataTable)(base.Tables["code_lengths"]));
            if ((initTable == true)) {
                if ((this.tablecode_lengths != null)) {
                    this.tablecode_lengths.InitVars();
                }
            }
            this.tablecode_lengths_bu = ((code_lengths_buDataTable)(base.Tables["code_lengths_bu"]));
            if ((initTable == true)) {
                if ((this.tablecode_lengths_bu != null)) {
                    this.tablecode_lengths_bu.InitVars();
                }
            }
            this.tablecountries = ((countriesDataTable)(base.Tables["countries"]));
            if ((initTable == true)) {
                if ((this.tablecountries != null)) {
                    this.tablecountries.InitVars();
                }
            }
            this.tablecountries_bu = ((countries_buDataTable)(base.Tables["countries_bu"]));
            if ((initTable == true)) {
                if ((this.tablecountries_bu != null)) {
                    this.tablecountries_bu.InitVars();
                }
            }
            this.tablecredit_cards = ((credit_cardsDataTable)(base.Tables["credit_cards"]));
            if ((initTable == true)) {
                if ((this.tablecredit_cards != null)) {
                    this.tablecredit_cards.InitVars();
                }
            }
            this.tablecredit_cards_bu = ((credit_cards_buDataTable)(base.Tables["credit_cards_bu"]));
            if ((initTable == true)) {
                if ((this.tablecredit_cards_bu != null)) {
                    this.tablecredit_cards_bu.InitVars();
                }
            }
            // Each block reads and writes only its own field, so the blocks can be reordered
            // freely. The one ordering rule in this method is that a field is assigned before its
            // InitVars call within the same block.
            this.tablecurrencies = ((currenciesDataTable)(base.Tables["currencies"]));
            if ((initTable == true)) {
                if ((this.tablecurrencies != null)) {
                    this.tablecurrencies.InitVars();
                }
            }
            this.tablecurrencies_bu = ((currencies_buDataTable)(base.Tables["currencies_bu"]));
            if ((initTable == true)) {
                if ((this.tablecurrencies_bu != null)) {
                    this.tablecurrencies_bu.InitVars();
                }
            }
            this.tablefare_categories = ((fare_categoriesDataTable)(base.Tables["fare_categories"]));
            if ((initTable == true)) {
                if ((this.tablefare_categories != null)) {
                    this.tablefare_categories.InitVars();
                }
            }
            this.tablefare_categories_bu = ((fare_categories_buDataTable)(base.Tables["fare_categories_bu"]));
            if ((initTable == true)) {
                if ((this.tablefare_categories_bu != null)) {
                    this.tablefare_categories_bu.InitVars();
                }
            }
            this.tablefare_categories_extra = ((fare_categories_extraDataTable)(base.Tables["fare_categories_extra"]));
            if ((initTable == true)) {
                if ((this.tablefare_categories_extra != null)) {
                    this.tablefare_categories_extra.InitVars();
                }
            }
            this.tablefare_categories_extra_bu = ((fare_categories_extra_buDataTable)(base.Tables["fare_categories_extra_bu"]));
            if ((initTable == true)) {
                if ((this.tablefare_categories_extra_bu != null)) {
                    this.tablefare_categories_extra_bu.InitVars();
                }
            }
            // Unlike the fare_categories and fare_categories_extra pairs before it, this mapping
            // table has no _bu partner bound after it.
            this.tablefare_categories_extra_mapping = ((fare_categories_extra_mappingDataTable)(base.Tables["fare_categories_extra_mapping"]));
            if ((initTable == true)) {
                if ((this.tablefare_categories_extra_mapping != null)) {
                    this.tablefare_categories_extra_mapping.InitVars();
                }
            }
            this.tablefare_coupon = ((fare_couponDataTable)(base.Tables["fare_coupon"]));
            if ((initTable == true)) {
                if ((this.tablefare_coupon != null)) {
                    this.tablefare_coupon.InitVars();
                }
            }
            this.tablefare_coupon_bu = ((fare_coupon_buDataTable)(base.Tables["fare_coupon_bu"]));
            if ((initTable == true)) {
                if ((this.tablefare_coupon_bu != null)) {
                    this.tablefare_coupon_bu.InitVars();
                }
            }
            // hotel_relationship is the child side of both relations bound at the end of this
            // method. Rebinding this field does not update those relation fields, which are read
            // from base.Relations separately and keep their own column references.
            this.tablehotel_relationship = ((hotel_relationshipDataTable)(base.Tables["hotel_relationship"]));
            if ((initTable == true)) {
                if ((this.tablehotel_relationship != null)) {
                    this.tablehotel_relationship.InitVars();
                }
            }
            this.tablehotel_relationship_bu = ((hotel_relationship_buDataTable)(base.Tables["hotel_relationship_bu"]));
            if ((initTable == true)) {
                if ((this.tablehotel_relationship_bu != null)) {
                    this.tablehotel_relationship_bu.InitVars();
                }
            }
            // hotels supplies the parent Code column for both relations. A hotels table replaced
            // under this name would not be the one those relations point at unless the Relations
            // collection was rebuilt as well.
            this.tablehotels = ((hotelsDataTable)(base.Tables["hotels"]));
            if ((initTable == true)) {
                if ((this.tablehotels != null)) {
                    this.tablehotels.InitVars();
                }
            }
            this.tablehotels_bu = ((hotels_buDataTable)(base.Tables["hotels_bu"]));
            if ((initTable == true)) {
                if ((this.tablehotels_bu != null)) {
                    this.tablehotels_bu.InitVars();
                }
            }
            // log, MCOInfo and metadata are bound alone, with no _bu table following any of them.
            this.tablelog = ((logDataTable)(base.Tables["log"]));
            if ((initTable == true)) {
                if ((this.tablelog != null)) {
                    this.tablelog.InitVars();
                }
            }
            this.tableMCOInfo = ((MCOInfoDataTable)(base.Tables["MCOInfo"]));
            if ((initTable == true)) {
                if ((this.tableMCOInfo != null)) {
                    this.tableMCOInfo.InitVars();
                }
            }
            this.tablemetadata = ((metadataDataTable)(base.Tables["metadata"]));
            if ((initTable == true)) {
                if ((this.tablemetadata != null)) {
                    this.tablemetadata.InitVars();
                }
            }
            this.tablemisc = ((miscDataTable)(base.Tables["misc"]));
            if ((initTable == true)) {
                if ((this.tablemisc != null)) {
                    this.tablemisc.InitVars();
                }
            }
            this.tablemisc_bu = ((misc_buDataTable)(base.Tables["misc_bu"]));
            if ((initTable == true)) {
                if ((this.tablemisc_bu != null)) {
                    this.tablemisc_bu.InitVars();
                }
            }
            // misc_updates follows misc and misc_bu but has no _bu partner of its own.
            this.tablemisc_updates = ((misc_updatesDataTable)(base.Tables["misc_updates"]));
            if ((initTable == true)) {
                if ((this.tablemisc_updates != null)) {
                    this.tablemisc_updates.InitVars();
                }
            }
            // municipal_code is also a single table with no _bu counterpart.
            this.tablemunicipal_code = ((municipal_codeDataTable)(base.Tables["municipal_code"]));
            if ((initTable == true)) {
                if ((this.tablemunicipal_code != null)) {
                    this.tablemunicipal_code.InitVars();
                }
            }
            this.tablepassenger_type_codes = ((passenger_type_codesDataTable)(base.Tables["passenger_type_codes"]));
            if ((initTable == true)) {
                if ((this.tablepassenger_type_codes != null)) {
                    this.tablepassenger_type_codes.InitVars();
                }
            }
            this.tablepassenger_type_codes_bu = ((passenger_type_codes_buDataTable)(base.Tables["passenger_type_codes_bu"]));
            if ((initTable == true)) {
                if ((this.tablepassenger_type_codes_bu != null)) {
                    this.tablepassenger_type_codes_bu.InitVars();
                }
            }
            this.tablepic_categories = ((pic_categoriesDataTable)(base.Tables["pic_categories"]));
            if ((initTable == true)) {
                if ((this.tablepic_categories != null)) {
                    this.tablepic_categories.InitVars();
                }
            }
            this.tablepic_categories_bu = ((pic_categories_buDataTable)(base.Tables["pic_categories_bu"]));
            if ((initTable == true)) {
                if ((this.tablepic_categories_bu != null)) {
                    this.tablepic_categories_bu.InitVars();
                }
            }
            this.tablepic_codes = ((pic_codesDataTable)(base.Tables["pic_codes"]));
            if ((initTable == true)) {
                if ((this.tablepic_codes != null)) {
                    this.tablepic_codes.InitVars();
                }
            }
            this.tablepic_codes_bu = ((pic_codes_buDataTable)(base.Tables["pic_codes_bu"]));
            if ((initTable == true)) {
                if ((this.tablepic_codes_bu != null)) {
                    this.tablepic_codes_bu.InitVars();
                }
            }
            this.tablereference_points = ((reference_pointsDataTable)(base.Tables["reference_points"]));
            if ((initTable == true)) {
                if ((this.tablereference_points != null)) {
                    this.tablereference_points.InitVars();
                }
            }
            this.tablereference_points_bu = ((reference_points_buDataTable)(base.Tables["reference_points_bu"]));
            if ((initTable == true)) {
                if ((this.tablereference_points_bu != null)) {
                    this.tablereference_points_bu.InitVars();
                }
            }
            this.tablessr_codes = ((ssr_codesDataTable)(base.Tables["ssr_codes"]));
            if ((initTable == true)) {
                if ((this.tablessr_codes != null)) {
                    this.tablessr_codes.InitVars();
                }
            }
            this.tablessr_codes_bu = ((ssr_codes_buDataTable)(base.Tables["ssr_codes_bu"]));
            if ((initTable == true)) {
                if ((this.tablessr_codes_bu != null)) {
                    this.tablessr_codes_bu.InitVars();
                }
            }
            // states and State_GetAll are distinct tables; binding this one leaves
            // tableState_GetAll as it was until its own block runs further down.
            this.tablestates = ((statesDataTable)(base.Tables["states"]));
            if ((initTable == true)) {
                if ((this.tablestates != null)) {
                    this.tablestates.InitVars();
                }
            }
            this.tablestates_bu = ((states_buDataTable)(base.Tables["states_bu"]));
            if ((initTable == true)) {
                if ((this.tablestates_bu != null)) {
                    this.tablestates_bu.InitVars();
                }
            }
            this.tabletravel_ports = ((travel_portsDataTable)(base.Tables["travel_ports"]));
            if ((initTable == true)) {
                if ((this.tabletravel_ports != null)) {
                    this.tabletravel_ports.InitVars();
                }
            }
            this.tabletravel_ports_bu = ((travel_ports_buDataTable)(base.Tables["travel_ports_bu"]));
            if ((initTable == true)) {
                if ((this.tabletravel_ports_bu != null)) {
                    this.tabletravel_ports_bu.InitVars();
                }
            }
            // This and the three blocks after it (Hotel_GetAll, State_GetAll, V_CarVend) have no
            // _bu partner. They are handled exactly like the other tables, so a missing one again
            // just leaves its field null.
            this.tableCarVend_GetAll = ((CarVend_GetAllDataTable)(base.Tables["CarVend_GetAll"]));
            if ((initTable == true)) {
                if ((this.tableCarVend_GetAll != null)) {
                    this.tableCarVend_GetAll.InitVars();
                }
            }
            this.tableHotel_GetAll = ((Hotel_GetAllDataTable)(base.Tables["Hotel_GetAll"]));
            if ((initTable == true)) {
                if ((this.tableHotel_GetAll != null)) {
                    this.tableHotel_GetAll.InitVars();
                }
            }
            this.tableState_GetAll = ((State_GetAllDataTable)(base.Tables["State_GetAll"]));
            if ((initTable == true)) {
                if ((this.tableState_GetAll != null)) {
                    this.tableState_GetAll.InitVars();
                }
            }
            // V_CarVend is the last table; only after every table field is set are the relation
            // fields read.
            this.tableV_CarVend = ((V_CarVendDataTable)(base.Tables["V_CarVend"]));
            if ((initTable == true)) {
                if ((this.tableV_CarVend != null)) {
                    this.tableV_CarVend.InitVars();
                }
            }
            // Relations are found by name, not rebuilt, so these fields reflect whatever relation
            // objects the collection holds. The columns those relations join come from the
            // relation objects themselves, not from the table fields rebound above.
            this.relationhotel_vendorshotel_relationship = base.Relations["hotel_vendorshotel_relationship"];
            // The name ending in 1 is the SubChain relation created in InitClass; swapping the two
            // strings would cross the SuperChain and SubChain fields without any error.
            this.relationhotel_vendorshotel_relationship1 = base.Relations["hotel_vendorshotel_relationship1"];
        }
        
        /// <summary>
        /// Builds the schema from scratch. It sets the dataset-level XML and serialization options,
        /// creates one instance of each typed table and adds it to base.Tables in a fixed order,
        /// and then creates and adds the two hotel relations. Tables are appended, not replaced, so
        /// running this against a Tables collection that already holds these names would make
        /// Tables.Add throw DuplicateNameException.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private void InitClass() {
            // DataSetName becomes the root element name when the dataset is written as XML.
            this.DataSetName = "localdataDataSet";
            // An empty Prefix means elements in this dataset's namespace are written without a
            // namespace prefix.
            this.Prefix = "";
            // This is the XML namespace used for the dataset's elements and schema when it is
            // written to or read from XML.
            this.Namespace = "http://tempuri.org/localdataDataSet.xsd";
            // With EnforceConstraints true, unique and foreign-key constraints on the tables are
            // checked as rows change. The two relations below create no constraints, so they add
            // nothing to what is checked.
            this.EnforceConstraints = true;
            // IncludeSchema keeps the full schema alongside the data whenever the dataset is
            // serialized.
            this.SchemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
            // Each field is assigned before its Add call, so the typed field and the entry in
            // Tables are the same object. The order of these Add calls fixes each table's index in
            // Tables.
            this.tableairlines = new airlinesDataTable();
            base.Tables.Add(this.tableairlines);
            this.tableairlines_bu = new airlines_buDataTable();
            base.Tables.Add(this.tableairlines_bu);
            this.tableAltCarVend = new AltCarVendDataTable();
            base.Tables.Add(this.tableAltCarVend);
            this.tableAltCarVend_bu = new AltCarVend_buDataTable();
            base.Tables.Add(this.tableAltCarVend_bu);
            this.tableCarVend = new CarVendDataTable();
            base.Tables.Add(this.tableCarVend);
            this.tableCarVend_bu = new CarVend_buDataTable();
            base.Tables.Add(this.tableCarVend_bu);
            this.tablecities = new citiesDataTable();
            base.Tables.Add(this.tablecities);
            this.tablecities_bu = new cities_buDataTable();
            base.Tables.Add(this.tablecities_bu);
            this.tablecode_lengths = new code_lengthsDataTable();
            base.Tables.Add(this.tablecode_lengths);
            this.tablecode_lengths_bu = new code_lengths_buDataTable();
            base.Tables.Add(this.tablecode_lengths_bu);
            this.tablecountries = new countriesDataTable();
            base.Tables.Add(this.tablecountries);
            this.tablecountries_bu = new countries_buDataTable();
            base.Tables.Add(this.tablecountries_bu);
            this.tablecredit_cards = new credit_cardsDataTable();
            base.Tables.Add(this.tablecredit_cards);
            this.tablecredit_cards_bu = new credit_cards_buDataTable();
            base.Tables.Add(this.tablecredit_cards_bu);
            this.tablecurrencies = new currenciesDataTable();
            base.Tables.Add(this.tablecurrencies);
            this.tablecurrencies_bu = new currencies_buDataTable();
            base.Tables.Add(this.tablecurrencies_bu);
            this.tablefare_categories = new fare_categoriesDataTable();
            base.Tables.Add(this.tablefare_categories);
            this.tablefare_categories_bu = new fare_categories_buDataTable();
            base.Tables.Add(this.tablefare_categories_bu);
            this.tablefare_categories_extra = new fare_categories_extraDataTable();
            base.Tables.Add(this.tablefare_categories_extra);
            this.tablefare_categories_extra_bu = new fare_categories_extra_buDataTable();
            base.Tables.Add(this.tablefare_categories_extra_bu);
            this.tablefare_categories_extra_mapping = new fare_categories_extra_mappingDataTable();
            base.Tables.Add(this.tablefare_categories_extra_mapping);
            this.tablefare_coupon = new fare_couponDataTable();
            base.Tables.Add(this.tablefare_coupon);
            this.tablefare_coupon_bu = new fare_coupon_buDataTable();
            base.Tables.Add(this.tablefare_coupon_bu);
            // hotel_relationship must be in Tables before the relations at the end are added,
            // because both use its SuperChain and SubChain columns.
            this.tablehotel_relationship = new hotel_relationshipDataTable();
            base.Tables.Add(this.tablehotel_relationship);
            this.tablehotel_relationship_bu = new hotel_relationship_buDataTable();
            base.Tables.Add(this.tablehotel_relationship_bu);
            // hotels is added here for the same reason: its Code column is the parent side of both
            // relations.
            this.tablehotels = new hotelsDataTable();
            base.Tables.Add(this.tablehotels);
            this.tablehotels_bu = new hotels_buDataTable();
            base.Tables.Add(this.tablehotels_bu);
            this.tablelog = new logDataTable();
            base.Tables.Add(this.tablelog);
            this.tableMCOInfo = new MCOInfoDataTable();
            base.Tables.Add(this.tableMCOInfo);
            this.tablemetadata = new metadataDataTable();
            base.Tables.Add(this.tablemetadata);
            this.tablemisc = new miscDataTable();
            base.Tables.Add(this.tablemisc);
            this.tablemisc_bu = new misc_buDataTable();
            base.Tables.Add(this.tablemisc_bu);
            this.tablemisc_updates = new misc_updatesDataTable();
            base.Tables.Add(this.tablemisc_updates);
            this.tablemunicipal_code = new municipal_codeDataTable();
            base.Tables.Add(this.tablemunicipal_code);
            this.tablepassenger_type_codes = new passenger_type_codesDataTable();
            base.Tables.Add(this.tablepassenger_type_codes);
            this.tablepassenger_type_codes_bu = new passenger_type_codes_buDataTable();
            base.Tables.Add(this.tablepassenger_type_codes_bu);
            this.tablepic_categories = new pic_categoriesDataTable();
            base.Tables.Add(this.tablepic_categories);
            this.tablepic_categories_bu = new pic_categories_buDataTable();
            base.Tables.Add(this.tablepic_categories_bu);
            this.tablepic_codes = new pic_codesDataTable();
            base.Tables.Add(this.tablepic_codes);
            this.tablepic_codes_bu = new pic_codes_buDataTable();
            base.Tables.Add(this.tablepic_codes_bu);
            this.tablereference_points = new reference_pointsDataTable();
            base.Tables.Add(this.tablereference_points);
            this.tablereference_points_bu = new reference_points_buDataTable();
            base.Tables.Add(this.tablereference_points_bu);
            this.tablessr_codes = new ssr_codesDataTable();
            base.Tables.Add(this.tablessr_codes);
            this.tablessr_codes_bu = new ssr_codes_buDataTable();
            base.Tables.Add(this.tablessr_codes_bu);
            this.tablestates = new statesDataTable();
            base.Tables.Add(this.tablestates);
            this.tablestates_bu = new states_buDataTable();
            base.Tables.Add(this.tablestates_bu);
            this.tabletravel_ports = new travel_portsDataTable();
            base.Tables.Add(this.tabletravel_ports);
            this.tabletravel_ports_bu = new travel_ports_buDataTable();
            base.Tables.Add(this.tabletravel_ports_bu);
            // The last four tables are added singly, with no _bu partner.
            this.tableCarVend_GetAll = new CarVend_GetAllDataTable();
            base.Tables.Add(this.tableCarVend_GetAll);
            this.tableHotel_GetAll = new Hotel_GetAllDataTable();
            base.Tables.Add(this.tableHotel_GetAll);
            this.tableState_GetAll = new State_GetAllDataTable();
            base.Tables.Add(this.tableState_GetAll);
            this.tableV_CarVend = new V_CarVendDataTable();
            base.Tables.Add(this.tableV_CarVend);
            // The parent is hotels.Code and the child is hotel_relationship.SuperChain. The final
            // false creates no UniqueConstraint or ForeignKeyConstraint, so a SuperChain value
            // with no matching Code is accepted. Example: a hotels row whose Code is A has as
            // children every hotel_relationship row whose SuperChain is A.
            this.relationhotel_vendorshotel_relationship = new global::System.Data.DataRelation("hotel_vendorshotel_relationship", new global::System.Data.DataColumn[] {
                        this.tablehotels.CodeColumn}, new global::System.Data.DataColumn[] {
                        this.tablehotel_relationship.SuperChainColumn}, false);
            // This works only because both tables were already added; a relation whose columns
            // belong to tables outside this DataSet cannot be added to its Relations.
            this.Relations.Add(this.relationhotel_vendorshotel_relationship);
            // A second relation runs from the same parent column to SubChain, and its name differs
            // by the trailing 1 because Relations.Add rejects duplicate names. A hotels row can
            // therefore be both a SuperChain parent and a SubChain parent, and each link is
            // navigated through its own relation.
            this.relationhotel_vendorshotel_relationship1 = new global::System.Data.DataRelation("hotel_vendorshotel_relationship1", new global::System.Data.DataColumn[] {
                        this.tablehotels.CodeColumn}, new global::System.Data.DataColumn[] {
                        this.tablehotel_relationship.SubChainColumn}, false);
            this.Relations.Add(this.relationhotel_vendorshotel_relationship1);
        }
        
        /// <summary>
        /// Returning false tells TypeDescriptor-based serialization, such as designer code, that
        /// the airlines table property has nothing to persist. This does not stop the DataSet from
        /// writing the table's data when it serializes itself.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializeairlines() {
            return false;
        }
        
        /// <summary>
        /// Each table property needs its own method, because the ShouldSerialize convention pairs a
        /// method with the property of the matching name. Renaming a table property without
        /// renaming its method would silently drop this behaviour.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializeairlines_bu() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializeAltCarVend() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializeAltCarVend_bu() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializeCarVend() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializeCarVend_bu() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializecities() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializecities_bu() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializecode_lengths() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializecode_lengths_bu() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializecountries() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializecountries_bu() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializecredit_cards() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializecredit_cards_bu() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializecurrencies() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializecurrencies_bu() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializefare_categories() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializefare_categories_bu() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializefare_categories_extra() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializefare_categories_extra_bu() {
            return false;
        }
        
        /// <summary>
        /// The mapping table, which has no _bu twin, still gets its own method so its property is
        /// skipped the same way.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializefare_categories_extra_mapping() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializefare_coupon() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializefare_coupon_bu() {
            return false;
        }
        
        /// <summary>
        /// hotel_relationship returns false as well, even though it takes part in both relations;
        /// the relations are unaffected by this.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializehotel_relationship() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializehotel_relationship_bu() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializehotels() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializehotels_bu() {
            return false;
        }
        
        /// <summary>
        /// log is opted out the same way, with no condition involved.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializelog() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializeMCOInfo() {
            return false;
        }
        
        /// <summary>
        /// metadata also returns false unconditionally, so its property is never reported as
        /// needing serialization through this convention.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializemetadata() {
            return false;
        }
    }
}
#pragma warning restore 1591
