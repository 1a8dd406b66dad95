/*
 * Holds a frequent flyer number and tier; HasTier is true only when the tier contains
 * non-whitespace text.
 */
using System;

namespace Fenvato.Common.Controls.AncillaryServices
{
	public class FrequentFlyerDetails : DataModelBase
	{
		public string FrequentFlyerNumber { get; set; }

		public string Tier { get; set; }

		public bool HasTier
		{
			get { return !String.IsNullOrEmpty(Tier) && !String.IsNullOrWhiteSpace(Tier); }
		}
	}
}
