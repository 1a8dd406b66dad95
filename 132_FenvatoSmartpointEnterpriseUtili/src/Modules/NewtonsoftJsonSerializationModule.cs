/*
 * Autofac module that binds ISerializationProvider<T> to NewtonsoftJsonSerializationProvider<T> as
 * a per-type singleton. If the binary module is also loaded, whichever module registers last
 * becomes the default.
 */
using Autofac;
using Fenvato.Smartpoint.Enterprise.Utilities.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Modules {
    public class NewtonsoftJsonSerializationModule : Module {
        protected override void Load(ContainerBuilder builder) {
            builder.RegisterGeneric(typeof(NewtonsoftJsonSerializationProvider<>))
                   .As(typeof(ISerializationProvider<>))
                   .SingleInstance();
        }
    }
}
