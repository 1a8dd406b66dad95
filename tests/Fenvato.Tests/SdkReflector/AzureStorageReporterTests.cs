using System;
using AzureTableService;
using Fenvato.Smartpoint.SdkReflector.AzureTableReporter;
using Fenvato.Smartpoint.SdkReflector.Models;
using Microsoft.WindowsAzure.Storage;
using Xunit;

namespace Fenvato.Tests.SdkReflector
{
    [Collection("SdkReporter storage")]
    public class AzureStorageReporterTests : IDisposable
    {
        private readonly AzureTableServiceStandIn storage = new AzureTableServiceStandIn();

        public void Dispose()
        {
            storage.Dispose();
        }

        private AzureStorageReporter Reporter() => new AzureStorageReporter
        {
            TableClient = CloudStorageAccount.Parse(storage.ConnectionString).CreateCloudTableClient()
        };

        private static MethodDetails Method(string name) => new MethodDetails
        {
            AssemblyName = "Acme.Plugin", AssemblyVersion = "2.1.0.0", SdkClass = "Booking", SdkMethod = name,
            Plugin = new PluginInformation { Id = "acme", PluginName = "Acme.Plugin.Plugin" }
        };

        /// <summary>
        /// Reported methods are sent in batches of MaximumOperations. The name of the methods table
        /// is kept encrypted and is not decoded in this build, so every batch fails: the failure is
        /// written to the exceptions table of the same session and the batch is dropped, without
        /// reaching the caller.
        /// </summary>
        [Fact]
        public void ReportMethod_SendsFullBatches_AndReportsAFailedBatchAsAnException()
        {
            var reporter = Reporter();
            reporter.MaximumOperations = 2;

            reporter.ReportMethod(Method("Save"));
            Assert.False(storage.HasTable("exceptions"));

            reporter.ReportMethod(Method("Cancel"));
            var afterFullBatch = storage.Entities("exceptions");

            reporter.ReportMethod(Method("Load"));
            reporter.Flush();
            var afterFlush = storage.Entities("exceptions");

            Assert.Single(afterFullBatch);
            Assert.Equal(2, afterFlush.Count);
            Assert.Single(afterFlush, e => (string)e["PartitionKey"] == (string)afterFullBatch[0]["PartitionKey"] && (string)e["RowKey"] != (string)afterFullBatch[0]["RowKey"]);
        }

        /// <summary>
        /// A reported exception is stored with its text, not only the keys.
        /// </summary>
        [Fact]
        public void ReportError_StoresTheExceptionText()
        {
            Reporter().ReportError(new InvalidOperationException("Batch refused"));

            Assert.Contains("Batch refused", (string)Assert.Single(storage.Entities("exceptions"))["Exception"]);
        }
    }
}
