using System.Data;

namespace Fenvato.LocalData
{
    /// <summary>
    /// Base of the typed tables of localdataDataSet: a table gets the columns that
    /// localdataDataSet.xsd (embedded in this assembly) gives for its name.
    /// </summary>
    public abstract class LocalDataTable : DataTable
    {
        private static DataSet schema;

        protected LocalDataTable(string tableName) : base(tableName)
        {
            DataTable definition = Schema.Tables[tableName];
            if (definition == null) return;
            foreach (DataColumn column in definition.Columns)
            {
                Columns.Add(new DataColumn(column.ColumnName, column.DataType) { AllowDBNull = column.AllowDBNull, MaxLength = column.MaxLength });
            }
        }

        /// <summary>Number of rows in the table.</summary>
        public int Count
        {
            get { return Rows.Count; }
        }

        /// <summary>Rebinds the column fields of a typed table to its Columns collection.</summary>
        internal virtual void InitVars()
        {
        }

        private static DataSet Schema
        {
            get
            {
                if (schema == null)
                {
                    var loaded = new DataSet();
                    using (var stream = typeof(LocalDataTable).Assembly.GetManifestResourceStream("Fenvato.LocalData.localdataDataSet.xsd"))
                    {
                        loaded.ReadXmlSchema(stream);
                    }
                    schema = loaded;
                }
                return schema;
            }
        }
    }
}
