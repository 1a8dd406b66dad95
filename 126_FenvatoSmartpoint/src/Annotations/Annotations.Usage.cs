using System;

namespace Fenvato.Smartpoint.Annotations
{
    /// <summary>
    /// Marks a value that is never null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Delegate | AttributeTargets.Field)]
    public sealed class NotNullAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a symbol that is used implicitly (through reflection or an attribute), so it is not
    /// reported as unused.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class MeansImplicitUseAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a method that raises PropertyChanged for the property named in its parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
        public NotifyPropertyChangedInvocatorAttribute()
        {
        }

        public NotifyPropertyChangedInvocatorAttribute(string parameterName)
        {
            this.ParameterName = parameterName;
        }

        public string ParameterName { get; private set; }
    }

    /// <summary>
    /// Marks a string that is a path to a file, relative to <see cref="BasePath"/> when one is
    /// given. The view attributes derive from it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class PathReferenceAttribute : Attribute
    {
        public PathReferenceAttribute()
        {
        }

        public PathReferenceAttribute(string basePath)
        {
            this.BasePath = basePath;
        }

        public string BasePath { get; private set; }
    }
}
