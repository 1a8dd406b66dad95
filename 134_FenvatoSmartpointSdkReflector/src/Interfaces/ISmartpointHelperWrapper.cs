/*
 * Declares SDK lookups: loading SDK assemblies, testing whether a call instruction targets a
 * loaded SDK method and resolving its definition, reading plugin attribute data from an assembly,
 * and checking installation and the core plugin and SDK assembly lists.
 */
using Mono.Cecil;
using Mono.Cecil.Cil;
using System.Collections.ObjectModel;
using Fenvato.Smartpoint.SdkReflector.Models;

namespace Fenvato.Smartpoint.SdkReflector.Interfaces
{
    public interface ISmartpointHelperWrapper
    {
        void LoadSmartpointSdkAssemblies();
        void LoadSdkAssembly(string sdkAssemblyFilePath);
        bool IsSdkMethod(Instruction instruction);
        MethodDefinition GetSdkMethod(Instruction instruction);
        MethodDefinition GetSdkMethod(MethodReference methodReference);
        bool IsSmartpointInstalled();
        PluginInformation GetSmartpointPluginInformation(AssemblyDefinition assembly);
        bool IsCorePlugin(string pluginName);
        Collection<string> GetCorePlugins();
        Collection<string> GetSdkAssemblies();
    }
}
