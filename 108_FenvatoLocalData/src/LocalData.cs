/*
 * Loads a fixed set of lookup tables from an OLE DB source into one shared static dataset, and
 * skips the work on later calls once the airlines table holds rows. LoadData takes the connection
 * string from application settings, gives every table adapter the same connection, fills the
 * tables in a fixed order and then closes that connection. Callers read the results through the
 * static localDataSet field after LoadData returns.
 */
namespace Fenvato.LocalData
{
    using System;
    using System.Data.Common;
    using System.Data.OleDb;
    using System.IO;

    public class LocalData
    {
        /// <summary>
        /// Shared by all callers. It is null until the first LoadData call and is replaced by a new
        /// dataset each time the tables are reloaded.
        /// </summary>
        public static localdataDataSet localDataSet;
		public static void LoadData(string path)
		{
			// Only the airlines row count decides whether the data is already loaded. If airlines
			// came back empty, the next call rebuilds the whole dataset and fills every table
			// again.
			if (localDataSet != null && localDataSet.airlines != null && localDataSet.airlines.Count > 0)
				return;

			localDataSet = new localdataDataSet();
			string localConnectionString = Fenvato.LocalData.Properties.Settings.Default.localdataConnectionString;
			// The placeholder is replaced only when a non-empty path is given; otherwise the
			// settings string is used unchanged.
			if ((String.IsNullOrEmpty(localConnectionString) || localConnectionString.Contains("|DataDirectory|")) && !String.IsNullOrEmpty(path))
			{
                // Takes the folder of the given path, so a path of C:\app\run.exe yields C:\app,
                // which then replaces the placeholder.
                string dataDirPath = Path.GetDirectoryName(path);
                localConnectionString = localConnectionString.Replace("|DataDirectory|", dataDirPath);
			}
			// This one connection object is given to every adapter below, so all the fills go
			// through the same connection.
			OleDbConnection connection = new OleDbConnection(localConnectionString);
			// airlines
			Fenvato.LocalData.localdataDataSetTableAdapters.airlinesTableAdapter airlinesTableAdapter = new Fenvato.LocalData.localdataDataSetTableAdapters.airlinesTableAdapter();
			airlinesTableAdapter.Connection = connection;
			airlinesTableAdapter.Fill(localDataSet.airlines);
			// cities
			Fenvato.LocalData.localdataDataSetTableAdapters.citiesTableAdapter citiesTableAdapter = new Fenvato.LocalData.localdataDataSetTableAdapters.citiesTableAdapter();
			citiesTableAdapter.Connection = connection;
			citiesTableAdapter.Fill(localDataSet.cities);
			// travel_ports
			Fenvato.LocalData.localdataDataSetTableAdapters.travel_portsTableAdapter travel_portsTableAdapter = new Fenvato.LocalData.localdataDataSetTableAdapters.travel_portsTableAdapter();
			travel_portsTableAdapter.Connection = connection;
			travel_portsTableAdapter.Fill(localDataSet.travel_ports);
			// misc
			Fenvato.LocalData.localdataDataSetTableAdapters.miscTableAdapter miscTableAdapter = new Fenvato.LocalData.localdataDataSetTableAdapters.miscTableAdapter();
			miscTableAdapter.Connection = connection;
			miscTableAdapter.Fill(localDataSet.misc);
			// countries
			Fenvato.LocalData.localdataDataSetTableAdapters.countriesTableAdapter countriesTableAdapter = new Fenvato.LocalData.localdataDataSetTableAdapters.countriesTableAdapter();
			countriesTableAdapter.Connection = connection;
			countriesTableAdapter.Fill(localDataSet.countries);
			// states
			Fenvato.LocalData.localdataDataSetTableAdapters.statesTableAdapter statesTableAdapter = new Fenvato.LocalData.localdataDataSetTableAdapters.statesTableAdapter();
			statesTableAdapter.Connection = connection;
			statesTableAdapter.Fill(localDataSet.states);
			// CarVend
			Fenvato.LocalData.localdataDataSetTableAdapters.CarVendTableAdapter CarVendTableAdapter = new Fenvato.LocalData.localdataDataSetTableAdapters.CarVendTableAdapter();
			CarVendTableAdapter.Connection = connection;
			CarVendTableAdapter.Fill(localDataSet.CarVend);
			// hotels
			Fenvato.LocalData.localdataDataSetTableAdapters.hotelsTableAdapter hotelsTableAdapter = new Fenvato.LocalData.localdataDataSetTableAdapters.hotelsTableAdapter();
			hotelsTableAdapter.Connection = connection;
			hotelsTableAdapter.Fill(localDataSet.hotels);
			// ssr_codes
			Fenvato.LocalData.localdataDataSetTableAdapters.ssr_codesTableAdapter ssr_codesTableAdapter = new Fenvato.LocalData.localdataDataSetTableAdapters.ssr_codesTableAdapter();
			ssr_codesTableAdapter.Connection = connection;
			ssr_codesTableAdapter.Fill(localDataSet.ssr_codes);

			// Closes the shared connection after the last table has been filled.
			connection.Close();
		}
    }
}
