/*
 * Sets the assembly version and declares an attribute taking one string argument.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

#region Default values

[assembly: AssemblyVersion("1.0.0.0")]
#endregion

internal class AssemblyInfoAttribute : System.Attribute
{
    public AssemblyInfoAttribute(string str)
    {
    }
}
