using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AzureTableService;
using Fenvato.Smartpoint.SdkReflector.Wrappers;
using Microsoft.Win32;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Table;
using OfficeOpenXml;
using Xunit;
using ReporterSettings = Fenvato.Smartpoint.SdkReporter.Properties.Settings;
using ReflectorSettings = Fenvato.Smartpoint.SdkReflector.Properties.Settings;

namespace Fenvato.Tests.SdkReflector
{
    [Collection("SdkReporter storage")]
    public class ReflectorTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "h13-sdkreflector-" + Guid.NewGuid().ToString("N"));
        private readonly AzureTableServiceStandIn storage = new AzureTableServiceStandIn();

        public ReflectorTests()
        {
            Directory.CreateDirectory(folder);
            ReporterSettings.Default.StorageConnectionString = storage.ConnectionString;
        }

        public void Dispose()
        {
            storage.Dispose();
            Directory.Delete(folder, true);
        }

        private void AddRow(string table, string property, string value, params (string Name, string Value)[] more)
        {
            var entity = new DynamicTableEntity("p", Guid.NewGuid().ToString());
            entity.Properties[property] = new EntityProperty(value);
            foreach (var item in more)
                entity.Properties[item.Name] = new EntityProperty(item.Value);
            var reference = CloudStorageAccount.Parse(storage.ConnectionString).CreateCloudTableClient().GetTableReference(table);
            reference.CreateIfNotExists();
            reference.Execute(TableOperation.Insert(entity));
        }

        /// <summary>
        /// Installs the SDK, the Acme plug-in and a core plug-in, writes UserInfo.txt with the
        /// given lines and runs the scan as on a Smartpoint machine. read gets the app-data
        /// SdkReporter folder; the registry key and that folder's files are put back afterwards.
        /// </summary>
        private T Scan<T>(bool callsInNestedType, string[] userInfoLines, Func<string, T> read)
        {
            var install = Path.Combine(folder, "install");
            Directory.CreateDirectory(Path.Combine(install, "Plugins"));
            Directory.CreateDirectory(Path.Combine(install, "PluginLocations"));
            File.WriteAllText(Path.Combine(install, "PluginLocations", "plugins.xml"), "<locations><folder relative=\"true\">Plugins</folder></locations>");
            PluginAssemblies.WriteSdk(Path.Combine(install, "Fenvato.Sdk.dll"));
            PluginAssemblies.WritePlugin(Path.Combine(install, "Plugins", "Acme.Plugin.dll"), "Acme.Plugin", callsInNestedType);
            PluginAssemblies.WritePlugin(Path.Combine(install, "Plugins", "Core.Plugin.dll"), "Core.Plugin");

            AddRow("SmartpointAssemblies", "Assemblies", "Fenvato.Sdk.dll");
            AddRow("SmartpointCorePlugins", "CorePlugins", "Core.Plugin.dll");
            AddRow("SPNGMapping", "SpngMappingID", "Booking.Save", ("SpngMappingClassName", "BookingService"), ("SpngMappingMethodName", "Store"));

            var registryKey = new FoldersManagerWrapper().SmartpointRegistryKey;
            var userInfoFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SdkReporter");
            var savedFiles = Directory.Exists(userInfoFolder) ? Directory.GetFiles(userInfoFolder).ToDictionary(file => file, File.ReadAllBytes) : null;
            Directory.CreateDirectory(userInfoFolder);
            File.WriteAllLines(Path.Combine(userInfoFolder, "UserInfo.txt"), userInfoLines);
            try
            {
                using (var key = Registry.LocalMachine.CreateSubKey(registryKey))
                    key.SetValue("InstallDir", install);

                new ReflectorHelperWrapper().InspectComputer(false);
                return read(userInfoFolder);
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(registryKey, false);
                Directory.Delete(userInfoFolder, true);
                if (savedFiles != null)
                {
                    Directory.CreateDirectory(userInfoFolder);
                    foreach (var file in savedFiles)
                        File.WriteAllBytes(file.Key, file.Value);
                }
            }
        }

        private static List<string[]> ReadReport(string path)
        {
            var rows = new List<string[]>();
            using (var package = new ExcelPackage(new FileInfo(path)))
            {
                var sheet = package.Workbook.Worksheets["Worksheet1"];
                for (var row = 2; row <= sheet.Dimension.End.Row; row++)
                    rows.Add(Enumerable.Range(1, 20).Select(column => sheet.Cells[row, column].Text).ToArray());
            }
            return rows;
        }

        /// <summary>
        /// The whole scan as the reflector runs it on a Smartpoint machine: the installation folder
        /// from the registry, the SDK assemblies and core plug-ins named by the storage tables, the
        /// plug-in folders from PluginLocations, the user's details from UserInfo.txt, and a local
        /// spreadsheet report of the SDK calls of every plug-in that is not a core plug-in.
        /// </summary>
        [Fact]
        public void InspectComputer_ReportsTheSdkCallsOfNonCorePluginsInTheLocalSpreadsheet()
        {
            var report = Path.Combine(folder, "report");
            var userInfoAfter = Scan(false, new[] { "Pcc=1AB2", "User=tester", "Region=EMEA", "IsLocal=true", "Folder=" + report },
                userInfoFolder => File.ReadAllLines(Path.Combine(userInfoFolder, "UserInfo.txt")));
            var rows = ReadReport(Path.Combine(report, "SdkReport.xlsx"));

            // Columns: AssemblyName, ..., Pcc (10), ..., PluginId (12), PluginName (13), Region (14),
            // SdkClass (15), SdkMethod (16), SpngClass (17), SpngMethod (18), SdkMethodDesc, User.
            Assert.Equal(2, rows.Count);
            Assert.All(rows, row => Assert.Equal(new[] { "Acme.Plugin", "2.1.0.0", "Acme Ltd" }, row.Take(3)));
            Assert.All(rows, row => Assert.Equal(new[] { "1AB2", "", "Acme.Plugin-id", "Acme.Plugin.Plugin", "EMEA" }, row.Skip(9).Take(5)));
            Assert.Equal(new[] { "Booking", "Cancel", "Not Implemented", "Not Implemented", "Booking.Cancel", "tester" }, rows[0].Skip(14));
            Assert.Equal(new[] { "Booking", "Save", "BookingService", "Store", "Booking.Save", "tester" }, rows[1].Skip(14));
            Assert.Contains(userInfoAfter, line => line.StartsWith("LastRun="));
        }

        /// <summary>
        /// The first local run, with no report folder set yet, writes the report to the app-data
        /// SdkReporter folder, including the SDK calls a plug-in makes from a nested class (as
        /// lambdas, async methods and iterators compile to).
        /// </summary>
        [Fact]
        public void InspectComputer_FirstLocalRunWithoutAFolder_ReportsSdkCallsFromNestedTypesInTheAppDataSpreadsheet()
        {
            var savedReportPath = ReflectorSettings.Default.ReportPath;
            ReflectorSettings.Default.ReportPath = "";
            List<string[]> rows;
            try
            {
                rows = Scan(true, new[] { "User=tester", "IsLocal=true" }, userInfoFolder => ReadReport(Path.Combine(userInfoFolder, "SdkReport.xlsx")));
            }
            finally
            {
                ReflectorSettings.Default.ReportPath = savedReportPath;
                ReflectorSettings.Default.Save();
            }

            Assert.Equal(new[] { "Booking.Cancel", "Booking.Save" }, rows.Select(row => row[18]));
        }

        /// <summary>
        /// A plug-in locations file that cannot be read adds nothing and does not stop the other
        /// files; only folders that exist are returned.
        /// </summary>
        [Fact]
        public void GetPluginsFromPath_SkipsAnUnreadableFileAndMissingFolders()
        {
            var locations = Directory.CreateDirectory(Path.Combine(folder, "PluginLocations"));
            Directory.CreateDirectory(Path.Combine(folder, "Found"));
            File.WriteAllText(Path.Combine(locations.FullName, "a.xml"), "<locations><folder relative=\"maybe\">Found</folder>");
            File.WriteAllText(Path.Combine(locations.FullName, "b.xml"),
                "<locations><folder relative=\"true\">Found</folder><folder relative=\"true\">Missing</folder><folder>Found</folder></locations>");

            var found = new FoldersManagerWrapper().GetPluginsFromPath(locations, folder);

            Assert.Equal(new[] { Path.Combine(folder, "Found") }, found);
        }
    }
}
