/*
 * Scans plugin assemblies with Mono.Cecil, collects the SDK calls they make and hands the sorted
 * list to the reporter manager. InspectComputer drives one run: it loads user settings from
 * UserInfo.txt, loads the SDK assemblies, walks the plugin folders and their DLLs, reports and
 * flushes the results, then records the run date back into UserInfo.txt. Mapping rows read from
 * Azure Table storage are cached in sdkMappingList and passed into each MethodDetails, while
 * methodsDetails accumulates over every assembly this instance inspects. Settings.Default is
 * shared state: ReadUserInfo fills it before the reporting steps read IsLocal and ReportPath.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.WindowsAzure.Storage.Table;
using Mono.Cecil;
using Mono.Cecil.Cil;
using Fenvato.Smartpoint.SdkReflector.Extensions;
using Fenvato.Smartpoint.SdkReflector.Interfaces;
using Fenvato.Smartpoint.SdkReflector.Models;
using Fenvato.Smartpoint.SdkReflector.Properties;

namespace Fenvato.Smartpoint.SdkReflector.Wrappers
{
    public class ReflectorHelperWrapper : IReflectorHelperWrapper
    {
        private readonly List<MethodDetails> methodsDetails = new List<MethodDetails>();
        private readonly IReporterManagerWrapper reporterManager = new ReporterManagerWrapper();
        private readonly IFoldersManagerWrapper foldersManager = new FoldersManagerWrapper();
        private readonly ISmartpointHelperWrapper smartpointHelperWrapper = new SmartpointHelperWrapper();
        /// <summary>
        /// This caches the mapping rows. An empty list means nothing is loaded yet, so
        /// RetrieveMappingTable will query again.
        /// </summary>
        private List<SdkMappingDetails> sdkMappingList = new List<SdkMappingDetails>();

        private const string PccLabel = "Pcc";
        private const string UserLabel = "User";
        private const string RegionLabel = "Region";
        private const string IsLocalLabel = "IsLocal";
        private const string FolderLabel = "Folder";

        public void AddMethodDetailsInformation(IEnumerable<Instruction> calledSdkMethods, PluginInformation smartpointPluginInformation)
        {
            foreach (var prunedInstruction in calledSdkMethods)
            {
                // Null instructions, and instructions whose operand is not a MethodReference, are
                // skipped.
                if (prunedInstruction?.Operand is MethodReference mr)
                {
                    var methodDetails = new MethodDetails(mr, smartpointPluginInformation, sdkMappingList);
                    // Contains relies on MethodDetails equality, so whether two calls count as one
                    // depends on how that type compares instances.
                    if (!methodsDetails.Contains(methodDetails))
                    {
                        methodsDetails.Add(methodDetails);
                    }
                }
            }
        }

        public List<SdkMappingDetails> RetrieveMappingTable()
        {
            // Once any rows are loaded the cached list is returned, so InspectAssembly, which
            // calls this for every DLL, queries the table only until a fetch succeeds with rows.
            if (sdkMappingList != null && sdkMappingList.Count > 0)
            {
                return sdkMappingList;
            }

            try
            {
                var table = SdkReporter.Common.Connection.Instance.CloudTableClient.GetTableReference("SPNGMapping");

                TableContinuationToken continuationToken = null;
                // Each segment returns one page plus a continuation token. The loop keeps
                // requesting until the token is null, so every page is read.
                do
                {
                    var tableQueryResult = table.ExecuteQuerySegmented(new TableQuery<SdkMappingDetails>(), continuationToken);

                    sdkMappingList.AddRange(tableQueryResult.Results);

                    continuationToken = tableQueryResult.ContinuationToken;
                }
                while (continuationToken != null);
            }
            catch(Microsoft.WindowsAzure.Storage.StorageException ex)
            {
                // A storage failure is logged, and any pages already added are returned. If none
                // were added, the next call retries the query.
                System.Console.WriteLine(ex.StackTrace);
            }

            return sdkMappingList;
        }

        public void InspectAssembly(string fileName, bool inspectCorePlugins)
        {
            sdkMappingList = RetrieveMappingTable();

            try
            {
                if (File.Exists(fileName))
                {
                    // Cecil throws BadImageFormatException for files that are not .NET assemblies;
                    // it is logged below and the scan moves on to the next file.
                    var assembly = AssemblyDefinition.ReadAssembly(fileName);

                    var smartpointPluginInformation = smartpointHelperWrapper.GetSmartpointPluginInformation(assembly);

                    // Assemblies without plugin information are skipped, and core plugins are
                    // included only when inspectCorePlugins is true.
                    if (smartpointPluginInformation != null)
                    {
                        if (inspectCorePlugins || !smartpointPluginInformation.IsCorePlugin)
                        {
                            AddMethodDetailsInformation(GetCalledSdkMethodsFromAssembly(assembly), smartpointPluginInformation);
                        }
                    }
                }
            }
            catch (BadImageFormatException borderException)
            {
                System.Console.WriteLine(borderException.StackTrace);
            }
        }

        public IEnumerable<Instruction> GetCalledSdkMethodsFromAssembly(AssemblyDefinition assembly)
        {
            // Walks every type from GetTypes and every method that has a body. It keeps the call,
            // calli and callvirt instructions that IsSdkMethod accepts and passes them through
            // DistinctBy keyed on the operand. The query is deferred, so this filtering runs only
            // while AddMethodDetailsInformation iterates, still inside InspectAssembly's try
            // block.
            return assembly.MainModule.GetTypes().SelectMany(type => type.Methods)
                .Where(method => method.Body != null)
                .SelectMany(method => method.Body?.Instructions)
                .Where(instruction => (instruction.OpCode == OpCodes.Call ||
                                       instruction.OpCode == OpCodes.Calli ||
                                       instruction.OpCode == OpCodes.Callvirt) &&
                                      smartpointHelperWrapper.IsSdkMethod(instruction))
                .DistinctBy(x => x.Operand);
        }

        public void InspectComputer(bool inspectCorePlugins)
        {
            if (smartpointHelperWrapper.IsSmartpointInstalled())
            {
                // ReadUserInfo must come first because it fills IsLocal and ReportPath, which
                // RemoveExistingReport and the reporter manager read later.
                ReadUserInfo();

                smartpointHelperWrapper.LoadSmartpointSdkAssemblies();

                InspectLocations(foldersManager.GetPluginLocations(), inspectCorePlugins);

                // In local mode the previous workbook is deleted, so this run's rows go into a
                // fresh file whose header the reporter manager recreates.
                if(Settings.Default.IsLocal)
                {
                    RemoveExistingReport();
                }

                // Rows are grouped by assembly name and version, then ordered by SDK class and
                // method within each group.
                var orderedMethodsDetails = methodsDetails.OrderBy(method => method.AssemblyName).ThenBy(method => method.AssemblyVersion).ThenBy(method => method.SdkClass).ThenBy(method => method.SdkMethod);

                reporterManager.ReportMethods(orderedMethodsDetails);

                reporterManager.Flush();

                // IsLocal is reset and saved after each run, so the next run reports through the
                // reporters unless UserInfo.txt sets it again.
                Settings.Default.IsLocal = false;
                Settings.Default.Save();
                
                // A locked or unreadable UserInfo.txt costs only the run date, because the report
                // has already been flushed.
                try
                {
                    UpdateRunInfo();
                }
                catch (IOException ex)
                {
                    System.Console.WriteLine(ex.StackTrace);
                }
            }
        }

        public void InspectComputerAsync(bool inspectCorePlugins)
        {
            // The scan runs on a thread-pool task that is not kept or awaited, so the caller
            // returns at once.
            Task.Run(() => InspectComputer(inspectCorePlugins));
        }

        public void InspectLocations(IEnumerable<string> locations, bool inspectCorePlugins)
        {
            if (locations != null)
            {
                foreach (var location in locations)
                {
                    // Missing folders are skipped, and only DLLs directly in each folder are read,
                    // not those in subfolders.
                    if (Directory.Exists(location))
                        foreach (var item in Directory.EnumerateFiles(location, "*.dll", SearchOption.TopDirectoryOnly))
                        {
                            InspectAssembly(item, inspectCorePlugins);
                        }
                }
            }
        }

        public void ReadUserInfo()
        {
            // Each line has the form label=value and is split on every '='. Only the part before a
            // second '=' is kept: Folder=C:\a=b yields C:\a, and a line without '=' yields an
            // empty value.
            string exeConfigPath =  Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SdkReporter"), "UserInfo.txt");

            if (File.Exists(exeConfigPath))
            {
                using (var reader = new StreamReader(exeConfigPath))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        var splitedLine = line.Split(new char[] { '=' });

                        var label = splitedLine[0];
                        var value = splitedLine.Length > 1 && !string.IsNullOrEmpty(splitedLine[1]) ? splitedLine[1] : string.Empty;

                        SaveValueInSettings(label, value);
                    }

                    reader.Close();
                }
            }
        }

        public void RemoveExistingReport()
        {
            var excelFilePath = Path.Combine(Settings.Default.ReportPath, Settings.Default.FilePath);

            if (File.Exists(excelFilePath))
            {
                try
                {
                    File.Delete(excelFilePath);
                }
                catch(IOException ex)
                {
                    System.Console.WriteLine(ex.StackTrace);
                }
            }
        }

        public void SaveValueInSettings(string label, string value)
        {
            // Labels are matched by substring in the order Pcc, User, Region, IsLocal, Folder, and
            // the first match wins; a label such as PccUser sets only Pcc. Labels that match none
            // of these are ignored.
            if (!string.IsNullOrEmpty(label))
            {
                if (label.Contains(PccLabel))
                {
                    Settings.Default.Pcc = value;
                    Settings.Default.Save();
                    return;
                }

                if (label.Contains(UserLabel))
                {
                    Settings.Default.User = value;
                    Settings.Default.Save();
                    return;
                }

                if (label.Contains(RegionLabel))
                {
                    Settings.Default.Region = value;
                    Settings.Default.Save();
                    return;
                }

                if (label.Contains(IsLocalLabel))
                {
                    // A value other than true or false is read as false.
                    Settings.Default.IsLocal = bool.TryParse(value, out var isLocal) && isLocal;
                    Settings.Default.Save();
                    return;
                }

                // An empty Folder value clears ReportPath, which makes the reporter manager fall
                // back to the application data folder.
                if (label.Contains(FolderLabel))
                {
                    Settings.Default.ReportPath = value;
                    Settings.Default.Save();
                }
            }
        }

        private void UpdateRunInfo()
        {
            // Copies UserInfo.txt line by line to a temporary file. Each line that starts with the
            // LastRun setting's value is replaced by that value, '=' and today's short date, and
            // the line is appended when none matches. File.Replace then swaps the temporary file
            // in; without an existing UserInfo.txt, no run date is written.
            string userInfo = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SdkReporter"), "UserInfo.txt");

            if (File.Exists(userInfo))
            {
                string tempFile = Path.Combine(Path.GetDirectoryName(userInfo), "TempUserInfo.txt");

                using (var streamReader = File.OpenText(userInfo))
                {
                    using (var sw = new StreamWriter(tempFile))
                    {
                        string line;
                        string[] lines = File.ReadAllLines(userInfo);
                        bool found = false;

                        for (int i = 0; i < lines.Length; i++)
                        {
                            line = lines[i];

                            if (line.StartsWith(Settings.Default.LastRun))
                            {
                                found = true;
                                line = Settings.Default.LastRun + "=" + DateTime.Now.ToShortDateString();
                            }

                            sw.WriteLine(line);
                        }

                        if (!found)
                        {
                            sw.WriteLine(Settings.Default.LastRun + "=" + DateTime.Now.ToShortDateString());
                        }
                    }
                }

                File.Replace(tempFile, userInfo, null);
            }
        }
    }
}
