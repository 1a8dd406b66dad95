/*
 * Property-type filter settings with a priority order; the constructor starts the type list empty
 * rather than null.
 */
using System.Collections.Generic;
using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Domain
{
	public class PropertyTypeParameters : IPropertyTypeParameters
	{
		public PropertyTypeParameters()
		{
			PropertyTypes = new List<PropertyType>();
		}

		public List<PropertyType> PropertyTypes { get; set; }

		public int PropertyTypesPriorityOrder { get; set; }
	}
}
