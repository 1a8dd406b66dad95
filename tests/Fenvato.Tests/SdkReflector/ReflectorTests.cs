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
        /// The whole scan as the reflector runs it on a Smartpoint machine: the installation folder
        /// from the registry, the SDK assemblies and core plug-ins named by the storage tables, the
        /// plug-in folders from PluginLocations, the user's details from UserInfo.txt, and a local
        /// spreadsheet report of the SDK calls of every plug-in that is not a core plug-in.
        /// </summary>
        [Fact]
        public void InspectComputer_ReportsTheSdkCallsOfNonCorePluginsInTheLocalSpreadsheet()
        {
            var install = Path.Combine(folder, "install");
            var report = Path.Combine(folder, "report");
            Directory.CreateDirectory(Path.Combine(install, "Plugins"));
            Directory.CreateDirectory(Path.Combine(install, "PluginLocations"));
            File.WriteAllText(Path.Combine(install, "PluginLocations", "plugins.xml"), "<locations><folder relative=\"true\">Plugins</folder></locations>");
            PluginAssemblies.WriteSdk(Path.Combine(install, "Fenvato.Sdk.dll"));
            PluginAssemblies.WritePlugin(Path.Combine(install, "Plugins", "Acme.Plugin.dll"), "Acme.Plugin");
            PluginAssemblies.WritePlugin(Path.Combine(install, "Plugins", "Core.Plugin.dll"), "Core.Plugin");

            AddRow("SmartpointAssemblies", "Assemblies", "Fenvato.Sdk.dll");
            AddRow("SmartpointCorePlugins", "CorePlugins", "Core.Plugin.dll");
            AddRow("SPNGMapping", "SpngMappingID", "Booking.Save", ("SpngMappingClassName", "BookingService"), ("SpngMappingMethodName", "Store"));

            var registryKey = new FoldersManagerWrapper().SmartpointRegistryKey;
            var userInfoFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SdkReporter");
            var userInfo = Path.Combine(userInfoFolder, "UserInfo.txt");
            var savedUserInfo = File.Exists(userInfo) ? File.ReadAllBytes(userInfo) : null;
            var createdFolder = !Directory.Exists(userInfoFolder);
            Directory.CreateDirectory(userInfoFolder);
            File.WriteAllLines(userInfo, new[] { "Pcc=1AB2", "User=tester", "Region=EMEA", "IsLocal=true", "Folder=" + report });
            string[] userInfoAfter;
            try
            {
                using (var key = Registry.LocalMachine.CreateSubKey(registryKey))
                    key.SetValue("InstallDir", install);

                new ReflectorHelperWrapper().InspectComputer(false);
                userInfoAfter = File.ReadAllLines(userInfo);
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(registryKey, false);
                if (savedUserInfo != null)
                    File.WriteAllBytes(userInfo, savedUserInfo);
                else if (createdFolder)
                    Directory.Delete(userInfoFolder, true);
                else
                    File.Delete(userInfo);
            }

            var rows = new List<string[]>();
            using (var package = new ExcelPackage(new FileInfo(Path.Combine(report, "SdkReport.xlsx"))))
            {
                var sheet = package.Workbook.Worksheets["Worksheet1"];
                for (var row = 2; row <= sheet.Dimension.End.Row; row++)
                    rows.Add(Enumerable.Range(1, 20).Select(column => sheet.Cells[row, column].Text).ToArray());
            }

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
