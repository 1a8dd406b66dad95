/*
 * Lets a class name its view through ViewType, the attribute's only data.
 */
using System;

namespace Fenvato.Smartpoint.Common
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ViewAttribute : Attribute
    {
        public Type ViewType { get; set; }
    }
}
