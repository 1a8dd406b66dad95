namespace Fenvato.LocalData.localdataDataSetTableAdapters {
    /// <summary>
    ///TableAdapterManager is used to coordinate TableAdapters in the dataset to enable Hierarchical Update scenarios
    ///</summary>
    public partial class TableAdapterManager : global::System.ComponentModel.Component {
        /// <summary>
        ///Update rows in top-down order.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private int UpdateInsertedRows(localdataDataSet dataSet, System.Collections.Generic.List<System.Data.DataRow> allAddedRows) {
            int result = 0;
            if ((this._hotelsTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.hotels.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._hotelsTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._hotel_relationshipTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.hotel_relationship.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._hotel_relationshipTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._passenger_type_codesTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.passenger_type_codes.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._passenger_type_codesTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._passenger_type_codes_buTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.passenger_type_codes_bu.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._passenger_type_codes_buTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._municipal_codeTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.municipal_code.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._municipal_codeTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._pic_codesTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.pic_codes.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._pic_codesTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._pic_categories_buTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.pic_categories_bu.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._pic_categories_buTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._pic_categoriesTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.pic_categories.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._pic_categoriesTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._metadataTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.metadata.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._metadataTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._mCOInfoTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.MCOInfo.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._mCOInfoTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._logTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.log.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._logTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._misc_updatesTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.misc_updates.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._misc_updatesTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._misc_buTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.misc_bu.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._misc_buTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._miscTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.misc.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._miscTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._travel_ports_buTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.travel_ports_bu.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._travel_ports_buTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._travel_portsTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.travel_ports.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._travel_portsTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._states_buTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.states_bu.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._states_buTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._reference_points_buTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.reference_points_bu.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._reference_points_buTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._reference_pointsTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.reference_points.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._reference_pointsTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._pic_codes_buTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.pic_codes_bu.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._pic_codes_buTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._statesTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.states.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._statesTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._ssr_codes_buTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.ssr_codes_bu.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._ssr_codes_buTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._ssr_codesTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.ssr_codes.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._ssr_codesTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._code_lengths_buTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.code_lengths_bu.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._code_lengths_buTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._code_lengthsTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.code_lengths.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._code_lengthsTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._cities_buTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.cities_bu.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._cities_buTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._credit_cardsTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.credit_cards.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._credit_cardsTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._countries_buTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.countries_bu.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._countries_buTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._countriesTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.countries.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._countriesTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._altCarVend_buTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.AltCarVend_bu.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._altCarVend_buTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._altCarVendTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.AltCarVend.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._altCarVendTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._airlines_buTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.airlines_bu.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._airlines_buTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._citiesTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.cities.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._citiesTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._carVend_buTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.CarVend_bu.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._carVend_buTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._carVendTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.CarVend.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._carVendTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._credit_cards_buTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.credit_cards_bu.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._credit_cards_buTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._fare_coupon_buTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.fare_coupon_bu.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._fare_coupon_buTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._fare_couponTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.fare_coupon.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._fare_couponTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._fare_categories_extra_mappingTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.fare_categories_extra_mapping.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._fare_categories_extra_mappingTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._hotels_buTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.hotels_bu.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._hotels_buTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._airlinesTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.airlines.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._airlinesTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._hotel_relationship_buTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.hotel_relationship_bu.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._hotel_relationship_buTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._fare_categoriesTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.fare_categories.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._fare_categoriesTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._currencies_buTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.currencies_bu.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._currencies_buTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._currenciesTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.currencies.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._currenciesTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._fare_categories_extra_buTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.fare_categories_extra_bu.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._fare_categories_extra_buTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._fare_categories_extraTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.fare_categories_extra.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._fare_categories_extraTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            if ((this._fare_categories_buTableAdapter != null)) {
                System.Data.DataRow[] updatedRows = dataSet.fare_categories_bu.Select(null, null, System.Data.DataViewRowState.Added);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._fare_categories_buTableAdapter.Update(updatedRows));
                    allAddedRows.AddRange(updatedRows);
                }
            }
            return result;
        }
    }
}

#pragma warning restore 1591
