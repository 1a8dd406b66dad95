/*
 * Lazily creates one shared instance of an interface for each pair of generic arguments. The
 * implementation type defaults to the second argument and can be replaced through
 * SetImplementation before Instance is first read; after that the cached instance is kept. A
 * replacement type must implement the interface and have a public parameterless constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Data.Data
{
    public class ConfigurableSingletonFactory<TInstance, TDefaultImplementation> 
        where TInstance : class
        where TDefaultImplementation : TInstance, new()
    {
        private static Type defaultImplementation = typeof(TDefaultImplementation);

        private static Dictionary<string, Type> implementations;

        private static TInstance instance;

        public static TInstance Instance
        {
            get
            {
                if (instance == null)
                {
                    ConfigurableSingletonFactory<TInstance, TDefaultImplementation>.Instantiate();
                }

                return instance;
            }
        }

        public static void RegisterImplementation(Type implementation)
        {
            // GetInterfaces lists every implemented interface, including inherited ones, so
            // indirect implementations pass this check.
            if (!implementation.GetInterfaces().Contains(typeof(TInstance)))
            {
                throw new ArgumentException(
                        string.Format("Must implement the {0} interface", typeof(TInstance).Name)
                    );
            }

            if (implementations == null) implementations = new Dictionary<string, Type>();
            // Keyed by lowercased class name; a second type with the same name overwrites the
            // first.
            implementations[implementation.Name.ToLower()] = implementation;
        }


        public static void SetImplementation(Type imp)
        {
            if (!imp.GetInterfaces().Contains(typeof(TInstance)))
            {
                throw new ArgumentException(
                        string.Format("The type need to implement the {0} interface.", typeof(TInstance).Name)
                    );
            }

            // Takes effect only if Instance has not been read yet, because Instantiate runs only
            // while instance is null.
            defaultImplementation = imp;
        }

        private static void Instantiate()
        {
            // Without a public parameterless constructor, GetConstructor returns null and Invoke
            // throws NullReferenceException.
            instance = defaultImplementation.GetConstructor(new Type[] { }).Invoke(new object[] { }) as TInstance;
            implementations = null;
        }
    }
}
