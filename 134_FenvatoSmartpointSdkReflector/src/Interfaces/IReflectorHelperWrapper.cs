/*
 * Declares the inspection contract: scanning the computer, a set of locations or one assembly
 * file, each with or without core plugins. It also pulls SDK call instructions from a loaded
 * assembly, attaches method details to plugin information, loads the mapping table, and manages
 * settings and the report file.
 */
using System.Collections.Generic;
using Mono.Cecil;
using Mono.Cecil.Cil;
using Fenvato.Smartpoint.SdkReflector.Models;

namespace Fenvato.Smartpoint.SdkReflector.Interfaces
{
    public interface IReflectorHelperWrapper
    {
        void InspectComputer(bool inspectCorePlugins);
        void InspectLocations(IEnumerable<string> locations, bool inspectCorePlugins);
        void InspectAssembly(string fileName, bool inspectCorePlugins);
        void AddMethodDetailsInformation(IEnumerable<Instruction> calledSdkMethods, PluginInformation smartpointPluginInformation);
        void ReadUserInfo();
        void SaveValueInSettings(string label, string value);
        void InspectComputerAsync(bool inspectCorePlugins);
        void RemoveExistingReport();
        IEnumerable<Instruction> GetCalledSdkMethodsFromAssembly(AssemblyDefinition assembly);
        List<SdkMappingDetails> RetrieveMappingTable();
    }
}
