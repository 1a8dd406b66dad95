namespace Fenvato.RecentTripGateway.Annotations
{
    using System;

    /// <summary>
    /// Indicates that the value of the marked element can never be null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Delegate | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public sealed class NotNullAttribute : Attribute
    {
    }

    /// <summary>
    /// Indicates that the marked parameter or attribute names a path (a web view, a file).
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Class)]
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
