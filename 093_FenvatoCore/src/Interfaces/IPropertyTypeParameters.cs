/*
 * Property type filter list with its priority order among the parameter groups.
 */
using System.Collections.Generic;
using Fenvato.Core.Domain;

namespace Fenvato.Core.Interfaces
{
    public interface IPropertyTypeParameters
    {
        List<PropertyType> PropertyTypes { get; set; }
        int PropertyTypesPriorityOrder { get; set; }
    }
}
