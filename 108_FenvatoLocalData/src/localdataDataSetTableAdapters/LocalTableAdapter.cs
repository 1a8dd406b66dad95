using System.ComponentModel;
using System.Data;
using System.Data.OleDb;

namespace Fenvato.LocalData.localdataDataSetTableAdapters
{
    /// <summary>
    /// Base of the table adapters: reads a table of the local database whole into its typed
    /// table, and writes changed rows back with commands built from that query.
    /// </summary>
    public abstract class LocalTableAdapter : Component
    {
        private readonly string tableName;
        private OleDbDataAdapter adapter;
        private OleDbConnection connection;

        protected LocalTableAdapter(string tableName)
        {
            this.tableName = tableName;
        }

        internal OleDbConnection Connection
        {
            get { return connection; }
            set
            {
                connection = value;
                adapter = null;
            }
        }

        private OleDbDataAdapter Adapter
        {
            get
            {
                if (adapter == null)
                {
                    adapter = new OleDbDataAdapter(new OleDbCommand("SELECT * FROM [" + tableName + "]", connection));
                    var builder = new OleDbCommandBuilder(adapter) { QuotePrefix = "[", QuoteSuffix = "]" };
                    adapter.InsertCommand = builder.GetInsertCommand();
                    adapter.UpdateCommand = builder.GetUpdateCommand();
                    adapter.DeleteCommand = builder.GetDeleteCommand();
                }
                return adapter;
            }
        }

        /// <summary>Replaces the table's rows with the rows of the database table.</summary>
        public int Fill(DataTable dataTable)
        {
            dataTable.Clear();
            return Adapter.Fill(dataTable);
        }

        /// <summary>Writes added, changed and deleted rows back to the database table.</summary>
        public int Update(DataRow[] dataRows)
        {
            return Adapter.Update(dataRows);
        }
    }
}
