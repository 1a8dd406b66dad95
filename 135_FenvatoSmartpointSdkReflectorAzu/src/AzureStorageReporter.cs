using System;
using System.ComponentModel.Composition;
using Microsoft.WindowsAzure.Storage.Table;
using Fenvato.Smartpoint.SdkReflector.Interfaces;
using Fenvato.Smartpoint.SdkReflector.Models;
using Fenvato.Smartpoint.SdkReflector.AzureTableReporter.Entities;
using Fenvato.Smartpoint.SdkReflector.AzureTableReporter.Properties;
using Fenvato.Smartpoint.SdkReporter.Common;
using Fenvato.Smartpoint.SdkReporter.Security;

namespace Fenvato.Smartpoint.SdkReflector.AzureTableReporter
{

    /// <summary>
    /// Logs SDK method details to Azure Table storage.
    /// </summary>
    [Export(typeof(IReporterWrapper))]
    public class AzureStorageReporter : IReporterWrapper
    {
        /// <summary>
        /// One partition key per reporter instance groups every record from this session, method
        /// and exception rows alike.
        /// </summary>
        private readonly Guid partitionKey = Guid.NewGuid();
        private readonly TableBatchOperation tableBatchOperation = new TableBatchOperation();
        private CloudTable sdkMethodsTable;
        private CloudTable exceptionsTable;

        /// <summary>
        /// The maximum number of entitys to store in each operation
        /// </summary>
        public int MaximumOperations { get; set; } = 100;

        /// <summary>
        /// Gets or sets the azure table client to use for this reporter.
        /// </summary>
        /// <value>
        /// The client.
        /// </value>
        public CloudTableClient TableClient { get; set; } = Connection.Instance.CloudTableClient;

        /// <summary>
        /// Initializes a new instance of the <see cref="AzureStorageReporter"/> class.
        /// </summary>
        public AzureStorageReporter()
        {
        }

        /// <summary>
        /// Reports the method to azure.
        /// </summary>
        /// <param name="methodDetails">The method details.</param>
        public void ReportMethod(MethodDetails methodDetails)
        {
            var tableOperation =
                TableOperation.InsertOrReplace(new MethodDetailTableEntity(methodDetails, partitionKey));
            tableBatchOperation.Add(tableOperation);

            // Equality rather than a greater-than test means lowering MaximumOperations below the
            // current count stops batches being sent until Flush.
            if (tableBatchOperation.Count == MaximumOperations)
                ExecuteBatch();
        }

        /// <summary>
        /// Reports an exception.
        /// </summary>
        /// <param name="exception">The exception</param>
        public void ReportError(Exception exception)
        {
            
            // The exceptions table is looked up and created once, then reused until Flush clears
            // it.
            if (exceptionsTable == null)
            {
                exceptionsTable = TableClient.GetTableReference("exceptions");
                exceptionsTable.CreateIfNotExists();
            }
            exceptionsTable.Execute(TableOperation.Insert(new ExceptionTableEntity(exception, partitionKey)));
        }

        /// <summary>
        /// Called when an app is complete
        /// </summary>
        public void Flush()
        {
            ExecuteBatch();
            // Clearing the table references forces the next report to look up and create the
            // tables again.
            sdkMethodsTable = null;
            exceptionsTable = null;
        }

        private void ExecuteBatch()
        {
            try
            {
                if (sdkMethodsTable == null)
                {
                    // The table name is held encrypted in settings and is only resolved on first
                    // use, so a new name needs a Flush to take effect.
                    sdkMethodsTable = TableClient.GetTableReference(CryptoEngine.Decrypt(Settings.Default.AzureStorageTable));
                    sdkMethodsTable.CreateIfNotExists();
                }
                // A batch sent to the table service must share one partition key, which holds here
                // because every entity uses this instance's partitionKey.
                sdkMethodsTable.ExecuteBatch(tableBatchOperation);
                tableBatchOperation.Clear();
            }
            catch (Exception exception)
            {
                // do not allow any failure of the reporter to throw in the SDK
                // log the error, ignore the current batch and lets hope it works later if it throws
                try
                {
                    // ReportError can throw too, so it is wrapped to keep any failure from
                    // reaching the caller.
                    ReportError(exception);
                }
                catch (Exception)
                {
                }
                // The failed batch is dropped rather than retried, so those method records are
                // lost but the next batch starts empty.
                tableBatchOperation.Clear();
            }
        }
    }
}
