/*
 * Resolves SDK methods and plugin metadata. LoadSmartpointSdkAssemblies reads the installation
 * folder, keeps the files named in an Azure table, and indexes their public methods into two
 * parallel lists. GetSdkMethod and IsSdkMethod match call instructions against those lists by a
 * "Type::Method" key, so they find nothing until loading has run. Core plugin names and SDK
 * assembly names come from Azure tables, fetched page by page and cached per instance, while the
 * table reference is cached by name.
 */
using Microsoft.WindowsAzure.Storage.Table;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Mono.Cecil;
using Mono.Cecil.Cil;
using Fenvato.Smartpoint.SdkReflector.Extensions;
using Fenvato.Smartpoint.SdkReflector.Interfaces;
using Fenvato.Smartpoint.SdkReflector.Models;
using Fenvato.Smartpoint.SdkReporter.Common;

// ReSharper disable InconsistentNaming

namespace Fenvato.Smartpoint.SdkReflector.Wrappers
{
    public class SmartpointHelperWrapper : ISmartpointHelperWrapper
    {
        /// <summary>
        /// Last table reference handed out; GetCloudTable reuses it only while the requested name
        /// matches.
        /// </summary>
        private CloudTable table;
        /// <summary>
        /// Caches filled by GetSdkAssemblies and GetCorePlugins; an empty cache counts as unfilled
        /// and is queried again.
        /// </summary>
        private Collection<string> sdkAssemblies;
        private Collection<string> corePlugins;

        /// <summary>
        /// Each read may run a table query while the cache is still empty.
        /// </summary>
        public Collection<string> CorePlugins => GetCorePlugins();

        public Collection<string> SdkAssemblies => GetSdkAssemblies();

        /// <summary>
        /// Kept in step with sdkMethodDefinitions: LoadSdkAssembly appends one
        /// "Namespace.Type::Method" key here for each definition there.
        /// </summary>
        private readonly List<string> sdkMethods = new List<string>();
        private readonly List<MethodDefinition> sdkMethodDefinitions = new List<MethodDefinition>();
        private readonly FoldersManagerWrapper foldersManager = new FoldersManagerWrapper();

        public MethodDefinition GetSdkMethod(Instruction instruction)
        {
            MethodDefinition sdkMethodDefinition = null;

            // Only operands that are method references are looked up; any other instruction yields
            // null.
            if (instruction.Operand is MethodReference methodReference)
            {
                // Cecil's FullName reads like "System.Void Ns.Booking::Cancel(System.Int32)", so
                // testing containment of "Ns.Booking::Cancel" ignores return and parameter types.
                // Among overloads, the first one loaded is returned.
                var method = $"{methodReference.DeclaringType.FullName}::{methodReference.Name}";
                sdkMethodDefinition = sdkMethodDefinitions.FirstOrDefault(sdkMethod => sdkMethod.FullName.Contains(method));
            }

            return sdkMethodDefinition;
        }

        public MethodDefinition GetSdkMethod(MethodReference methodReference)
        {
            MethodDefinition sdkMethodDefinition = null;

            // Same lookup as the instruction overload; a null reference yields null.
            if (methodReference != null)
            {
                var method = $"{methodReference.DeclaringType.FullName}::{methodReference.Name}";
                sdkMethodDefinition = sdkMethodDefinitions.FirstOrDefault(sdkMethod => sdkMethod.FullName.Contains(method));
            }

            return sdkMethodDefinition;
        }

        public PluginInformation GetSmartpointPluginInformation(AssemblyDefinition assembly)
        {
            PluginInformation smartpointPlugin = null;

            // Scans only the main module's top-level types and stops at the first type carrying
            // the plugin attribute; an assembly without one yields null.
            foreach (var type in assembly.MainModule.Types)
            {
                if (!type.TryGetCustomAttribute("Fenvato.Smartpoint.Common.SmartPointPluginAttribute", out var attribute))
                {
                    continue;
                }

                smartpointPlugin = new PluginInformation(attribute, type) { AssemblyName = assembly.Name.Name };
                // Core status is decided by the assembly name, not the type name.
                smartpointPlugin.IsCorePlugin = IsCorePlugin(smartpointPlugin.AssemblyName);
                break;
            }

            return smartpointPlugin;
        }

        public bool IsCorePlugin(string pluginName)
        {
            // True when any stored entry contains pluginName as a substring, for example "Hotel"
            // inside "Hotel.Plugin". Reading CorePlugins may query the table first.
            return CorePlugins.Any(p => p.Contains(pluginName));
        }

        public bool IsSdkMethod(Instruction instruction)
        {
            var isSdkMethod = false;

            if (instruction.Operand is MethodReference methodReference)
            {
                var method = $"{methodReference.DeclaringType.FullName}::{methodReference.Name}";
                // Exact ordinal match on the "Type::Method" key, so every overload of a name
                // counts.
                isSdkMethod = sdkMethods.Any(sdkMethod => sdkMethod.Equals(method));
            }

            return isSdkMethod;
        }

        public bool IsSmartpointInstalled()
        {
            // OpenSubKey returns null when the key is absent under HKLM; the key path comes from
            // the folder manager.
            return Microsoft.Win32.Registry.LocalMachine.OpenSubKey(foldersManager.SmartpointRegistryKey) != null;
        }

        /// <summary>
        /// Only public types whose full name contains "Fenvato" are kept; calling this twice for
        /// one file adds its methods twice.
        /// </summary>
        public void LoadSdkAssembly(string sdkAssemblyFilePath)
        {
            // Reads only the main module; its public methods include constructors and property
            // accessors such as get_Name.
            var methodDefinitions = AssemblyDefinition.ReadAssembly(sdkAssemblyFilePath).MainModule.Types
                .Where(type => type.IsPublic && type.FullName.Contains("Fenvato"))
                .ToList()
                .SelectMany(type => type.Methods)
                .Where(method => method.IsPublic)
                .ToList();

            foreach (var methodDefinition in methodDefinitions)
            {
                sdkMethodDefinitions.Add(methodDefinition);
                sdkMethods.Add($"{methodDefinition.DeclaringType.FullName}::{methodDefinition.Name}");
            }
        }

        public void LoadSmartpointSdkAssemblies()
        {
            // A null folder loads nothing and leaves both lists empty.
            var path = foldersManager.GetSmartpointInstallationFolder();
            if (path != null)
            {
                var directoryInfo = new DirectoryInfo(path);
                // Considers only files directly in the folder, kept when a file name equals a
                // table entry exactly, case included. SdkAssemblies is evaluated for each file,
                // and the cache is reused once it is filled.
                var sdkFiles = directoryInfo.GetFiles()
                    .Where(file => SdkAssemblies.Any(assemblyFile => assemblyFile.Equals(file.Name)));
                foreach (var file in sdkFiles)
                {
                    LoadSdkAssembly(file.FullName);
                }
            }
        }

        /// <summary>
        /// Gets Core Plugins.
        /// </summary>
        /// <returns>List of Core plugins.</returns>
        public Collection<string> GetCorePlugins()
        {
            if (corePlugins != null && corePlugins.Count > 0)
            {
                return corePlugins;
            }

            // A fresh collection is assigned before querying, so a failed query leaves an empty
            // cache and the next call tries again.
            corePlugins = new Collection<string>();

            var corePluginsTableInformation = new List<CorePluginDetails>();
            // Only InvalidCastException is handled, by printing its stack trace and returning the
            // collection as it stands; other errors from the query propagate.
            try
            {
                TableContinuationToken continuationToken = null;
                // Each segment returns rows plus a token for the next page; a null token means the
                // last page has been read.
                do
                {
                    var tableName = Properties.Settings.Default.SmartpointCorePlugins;
                    var tableQuery = new TableQuery<CorePluginDetails>();
                    var queryResult = GetCloudTable(tableName).ExecuteQuerySegmented(tableQuery, continuationToken);
                    corePluginsTableInformation.AddRange(queryResult.Results);
                    continuationToken = queryResult.ContinuationToken;
                } while (continuationToken != null);

                foreach (var corePluginDetails in corePluginsTableInformation)
                {
                    // Null entities and empty or null values are skipped.
                    if (!string.IsNullOrEmpty(corePluginDetails?.CorePlugins))
                    {
                        corePlugins.Add(corePluginDetails.CorePlugins);
                    }
                }
            }
            catch (InvalidCastException ex)
            {
                Console.WriteLine(ex.StackTrace);
            }

            return corePlugins;
        }

        /// <summary>
        /// Gets Sdk Assemblies for comparison.
        /// </summary>
        /// <returns>List of assemblies.</returns>
        public Collection<string> GetSdkAssemblies()
        {
            // Same fetch-and-cache steps as GetCorePlugins, run against the assemblies table named
            // in settings.
            if (sdkAssemblies != null && sdkAssemblies.Count > 0)
            {
                return sdkAssemblies;
            }

            sdkAssemblies = new Collection<string>();

            var assembliesTableInformation = new List<SdkAssemblyDetails>();
            try
            {
                TableContinuationToken continuationToken = null;
                do
                {
                    var tableName = Properties.Settings.Default.SmartpointAssemblies;
                    var tableQuery = new TableQuery<SdkAssemblyDetails>();
                    var queryResult = GetCloudTable(tableName).ExecuteQuerySegmented(tableQuery, continuationToken);
                    assembliesTableInformation.AddRange(queryResult.Results);
                    continuationToken = queryResult.ContinuationToken;
                } while (continuationToken != null);

                foreach (var sdkAssembly in assembliesTableInformation)
                {
                    if (!string.IsNullOrEmpty(sdkAssembly?.Assemblies))
                    {
                        sdkAssemblies.Add(sdkAssembly.Assemblies);
                    }
                }
            }
            catch (InvalidCastException ex)
            {
                Console.WriteLine(ex.StackTrace);
            }

            return sdkAssemblies;
        }

        private CloudTable GetCloudTable(string tableName)
        {
            // A new reference is made only when none is cached or a different name is requested,
            // so alternating between the two tables replaces it each time.
            if (table == null || table.Name != tableName)
            {
                try
                {
                    var cloudTableClientIn = Connection.Instance.CloudTableClient;
                    table = cloudTableClientIn.GetTableReference(tableName);
                }
                catch (Microsoft.WindowsAzure.Storage.StorageException ex)
                {
                    // On a storage error the field keeps its earlier value, which is returned
                    // unchanged.
                    Console.Write(ex.StackTrace);
                }
            }

            return table;
        }
    }
}
