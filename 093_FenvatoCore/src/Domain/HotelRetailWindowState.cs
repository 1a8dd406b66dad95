/*
 * Remembers a window's position, size and maximized flag. Clone copies all five value-type
 * properties, so the copy shares no state with the original.
 */
using System;

namespace Fenvato.Core.Domain
{
	public class HotelRetailWindowState : ICloneable
	{
		public double WindowX { get; set; }
		public double WindowY { get; set; }
		public double WindowWidth { get; set; }
		public double WindowHeight { get; set; }
		public bool WindowIsMaximized { get; set; }

		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
