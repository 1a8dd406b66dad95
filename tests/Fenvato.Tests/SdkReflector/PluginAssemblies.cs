using System;
using BindingFlags = System.Reflection.BindingFlags;
using Mono.Cecil;
using Mono.Cecil.Cil;
using MethodAttributes = Mono.Cecil.MethodAttributes;
using TypeAttributes = Mono.Cecil.TypeAttributes;

namespace Fenvato.Tests.SdkReflector
{
    /// <summary>
    /// Writes the assemblies the reflector reads: an SDK assembly with the public class
    /// Fenvato.Sdk.Booking (Save, Cancel), and plug-in assemblies whose class carries the
    /// Smartpoint plug-in attribute and calls Booking.Save and Booking.Cancel, or whose nested
    /// class (as the compiler makes for a lambda) makes those calls.
    /// </summary>
    internal static class PluginAssemblies
    {
        public static void WriteSdk(string path)
        {
            var assembly = AssemblyDefinition.CreateAssembly(new AssemblyNameDefinition("Fenvato.Sdk", new Version(1, 0, 0, 0)), "Fenvato.Sdk.dll", ModuleKind.Dll);
            var module = assembly.MainModule;
            var booking = new TypeDefinition("Fenvato.Sdk", "Booking", TypeAttributes.Public | TypeAttributes.Class, module.TypeSystem.Object);
            // The base constructor must be imported into the module before IL in that module can
            // call it.
            booking.Methods.Add(Constructor(module, module.ImportReference(typeof(object).GetConstructor(Type.EmptyTypes))));
            foreach (var name in new[] { "Save", "Cancel" })
            {
                var method = new MethodDefinition(name, MethodAttributes.Public, module.TypeSystem.Void);
                // Save and Cancel have empty bodies; only their signatures matter to callers.
                method.Body.GetILProcessor().Emit(OpCodes.Ret);
                booking.Methods.Add(method);
            }
            module.Types.Add(booking);
            assembly.Write(path);
        }

        public static void WritePlugin(string path, string name, bool callsInNestedType = false)
        {
            var assembly = AssemblyDefinition.CreateAssembly(new AssemblyNameDefinition(name, new Version(2, 1, 0, 0)), name + ".dll", ModuleKind.Dll);
            var module = assembly.MainModule;

            // The attribute class is defined inside each plug-in assembly itself and derives from
            // System.Attribute.
            var attributeType = new TypeDefinition("Fenvato.Smartpoint.Common", "SmartPointPluginAttribute", TypeAttributes.Public | TypeAttributes.Class, module.ImportReference(typeof(Attribute)));
            // Attribute's parameterless constructor is protected, hence the NonPublic instance
            // lookup.
            var attributeConstructor = Constructor(module, module.ImportReference(typeof(Attribute).GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null)));
            attributeType.Methods.Add(attributeConstructor);
            module.Types.Add(attributeType);

            var plugin = new TypeDefinition(name, "Plugin", TypeAttributes.Public | TypeAttributes.Class, module.TypeSystem.Object);
            var attribute = new CustomAttribute(attributeConstructor);
            // Id and Company are named property arguments; Id is the assembly name plus "-id", so
            // a plug-in named X gets X-id.
            attribute.Properties.Add(new CustomAttributeNamedArgument("Id", new CustomAttributeArgument(module.TypeSystem.String, name + "-id")));
            attribute.Properties.Add(new CustomAttributeNamedArgument("Company", new CustomAttributeArgument(module.TypeSystem.String, "Acme Ltd")));
            plugin.CustomAttributes.Add(attribute);

            // Points to the assembly WriteSdk writes; name and version must match it for the
            // Booking references to resolve.
            var sdk = new AssemblyNameReference("Fenvato.Sdk", new Version(1, 0, 0, 0));
            module.AssemblyReferences.Add(sdk);
            var booking = new TypeReference("Fenvato.Sdk", "Booking", module, sdk);
            var run = new MethodDefinition("Run", MethodAttributes.Public, module.TypeSystem.Void);
            var il = run.Body.GetILProcessor();
            // Local 0 holds the new Booking. Run creates and stores it, then loads it and makes a
            // callvirt for Save and again for Cancel, then returns.
            run.Body.Variables.Add(new VariableDefinition(booking));
            // HasThis marks these as instance methods, so the signatures match the SDK's
            // constructor and methods.
            il.Emit(OpCodes.Newobj, new MethodReference(".ctor", module.TypeSystem.Void, booking) { HasThis = true });
            il.Emit(OpCodes.Stloc_0);
            foreach (var call in new[] { "Save", "Cancel" })
            {
                il.Emit(OpCodes.Ldloc_0);
                il.Emit(OpCodes.Callvirt, new MethodReference(call, module.TypeSystem.Void, booking) { HasThis = true });
            }
            il.Emit(OpCodes.Ret);
            if (callsInNestedType)
            {
                // "<>c" is the name and nesting compilers use for lambda closure classes; nested
                // types carry no namespace of their own.
                var nested = new TypeDefinition("", "<>c", TypeAttributes.NestedPrivate | TypeAttributes.Sealed | TypeAttributes.Class, module.TypeSystem.Object);
                nested.Methods.Add(run);
                plugin.NestedTypes.Add(nested);
            }
            else
                plugin.Methods.Add(run);
            module.Types.Add(plugin);
            assembly.Write(path);
        }

        private static MethodDefinition Constructor(ModuleDefinition module, MethodReference baseConstructor)
        {
            // The special-name flags make the runtime treat this .ctor as a constructor.
            var constructor = new MethodDefinition(".ctor", MethodAttributes.Public | MethodAttributes.HideBySig | MethodAttributes.SpecialName | MethodAttributes.RTSpecialName, module.TypeSystem.Void);
            var il = constructor.Body.GetILProcessor();
            // Loads this and calls the base constructor, the usual body of a default constructor.
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Call, baseConstructor);
            il.Emit(OpCodes.Ret);
            return constructor;
        }
    }
}
