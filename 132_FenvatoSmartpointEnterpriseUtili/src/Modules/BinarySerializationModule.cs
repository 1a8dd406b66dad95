/*
 * Autofac module that binds ISerializationProvider<T> to BinarySerializationProvider<T>, with one
 * shared instance per closed type T.
 */
using Autofac;
using Fenvato.Smartpoint.Enterprise.Utilities.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Modules {
    public class BinarySerializationModule : Module {
        protected override void Load(ContainerBuilder builder) {
            builder.RegisterGeneric(typeof(BinarySerializationProvider<>))
                   .As(typeof(ISerializationProvider<>))
                   .SingleInstance();
        }
    }
}
