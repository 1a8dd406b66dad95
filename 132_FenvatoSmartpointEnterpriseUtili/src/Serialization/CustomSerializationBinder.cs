using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Serialization
{
    /// <summary>
    /// Allows deserialization only of classes and enums from the Model namespace of the model
    /// assembly, and the Enums namespace of the utilities assembly, plus the exceptions listed in
    /// ValidType.
    /// </summary>
    public class CustomSerializationBinder : SerializationBinder
    {
        // White-list of accepted types.
        private static List<Type> whiteTypeNames;

        // Assembly owning types for whitelist.
        private readonly string ModelAssemblyName = "Fenvato.Smartpoint.Enterprise.Model.dll";

        private readonly string UtilitiesAssemblyName = "Fenvato.Smartpoint.Enterprise.Utilities.dll";

        /// <summary>
        /// One shared instance is used, so the assemblies are scanned once, when the type is first
        /// used.
        /// </summary>
        public static CustomSerializationBinder Instance = new CustomSerializationBinder();

        public CustomSerializationBinder()
        {
            string modelAssemblyName = ModelAssemblyName;
            string utilitiesAssemblyName = UtilitiesAssemblyName;

            // CodeBase is a URI. It is unescaped so paths that contain spaces or other escaped
            // characters resolve to the real folder.
            UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
            string path = Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path));

            if (string.IsNullOrEmpty(path))
            {
                // With no folder the list stays null, and ValidType would then throw on its first
                // lookup.
                return;
            }

            string modelAssemblyLocation = Path.Combine(path, modelAssemblyName);
            string utilitiesAssemblyLocation = Path.Combine(path, utilitiesAssemblyName);
            Assembly modelAssembly = Assembly.LoadFile(modelAssemblyLocation);
            Assembly utilitiesAssembly = System.Reflection.Assembly.LoadFile(utilitiesAssemblyLocation);

            // The list is static and is replaced whenever any instance is constructed.
            whiteTypeNames = modelAssembly
                .GetTypes()
                .Where(
                    t => (t.IsClass || t.IsEnum)
                         && t.Namespace != null
                         && t.Namespace.StartsWith("Fenvato.Smartpoint.Enterprise.Model", StringComparison.InvariantCulture))
                .ToList();

            whiteTypeNames.AddRange(utilitiesAssembly
                .GetTypes()
                .Where(
                    t => (t.IsClass || t.IsEnum)
                         && t.Namespace != null
                         && t.Namespace.StartsWith("Fenvato.Smartpoint.Enterprise.Utilities.Enums", StringComparison.InvariantCulture))
                .ToList());
        }

        public override Type BindToType(string assemblyName, string typeName)
        {
            // Get the object type.
            Type deserializedType = Assembly.Load(assemblyName).GetType(typeName);

            // Validate if the object type is allowed.
            if (this.ValidType(deserializedType))
            {
                return deserializedType;
            }
            else
            {
                throw new Exception("Deserialized type is not allowed.");
            }
        }

        /// <summary>
        /// Checks if the type is allowed.
        /// </summary>
        /// <param name="t">The type to check.</param>
        /// <returns> <see langword="true" /> if the type can be deserialized; otherwise, <see langword="false" />. </returns>
        private bool ValidType(Type t)
        {
            // A closed generic type is judged by its definition and its arguments. The definition
            // must pass this check, and each argument must come from the core library or pass it.
            if (t.IsGenericType && !t.IsGenericTypeDefinition)
            {
                return this.ValidType(t.GetGenericTypeDefinition())
                    && t.GetGenericArguments().All(argument => argument.Assembly == typeof(object).Assembly || this.ValidType(argument));
            }

            string assemblySimpleName = t.Assembly.GetName().Name ?? string.Empty;
            var types = whiteTypeNames.Where(type => string.Equals(type.FullName, t.FullName, StringComparison.Ordinal)
                                                     && string.Equals(type.Assembly.GetName().Name, assemblySimpleName, StringComparison.Ordinal));
            // The adapter name match requires an assembly of this product, and any type from an
            // assembly whose simple name starts with "EntityFramework" is accepted. A generic
            // definition must come from the framework assemblies that hold the cached collections
            // (List, HashSet, ObservableCollection) or from this product (CustomDbSet).
            bool productAssembly = assemblySimpleName.StartsWith("Fenvato.Smartpoint.Enterprise.", StringComparison.Ordinal);
            return (t.Name == "EnterpriseCachedContextAdapter" && productAssembly)
                    || types.Any() 
                    || (t.IsGenericTypeDefinition
                        && (productAssembly
                            || t.Assembly == typeof(object).Assembly
                            || t.Assembly == typeof(HashSet<>).Assembly
                            || t.Assembly == typeof(System.Collections.ObjectModel.ObservableCollection<>).Assembly))
                    || assemblySimpleName.StartsWith("EntityFramework", StringComparison.Ordinal);
        }
    }
}
