/*
 * Marks a method, and only a method, with an optional Command string. The attribute itself holds
 * no logic.
 */
using System;

namespace Fenvato.Smartpoint.Common
{
    [AttributeUsage(AttributeTargets.Method)]
    public class PluginInvokedMethodAttribute : Attribute
    {
        public PluginInvokedMethodAttribute()
        {
        }

        public string Command
        {
            get;
            set;
        }
    }
}
