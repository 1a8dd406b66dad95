// Stand-in for Caliburn.Micro.IoC (Caliburn.Micro 3), which no registry here serves. The
// bootstrapper points it at the application's container.
using System;
using System.Collections.Generic;

namespace Caliburn.Micro
{
    public static class IoC
    {
        internal static Func<Type, string, object> GetInstance = (service, key) =>
        {
            throw new InvalidOperationException("IoC is not initialized: no bootstrapper has been initialized.");
        };

        internal static Func<Type, IEnumerable<object>> GetAllInstances = service =>
        {
            throw new InvalidOperationException("IoC is not initialized: no bootstrapper has been initialized.");
        };

        /// <summary>The instance of <typeparamref name="T"/> the container gives.</summary>
        public static T Get<T>(string key = null)
        {
            return (T)GetInstance(typeof(T), key);
        }
    }
}
