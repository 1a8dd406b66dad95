/*
 * Resolves hotel brand codes. One method looks up a display name in a fixed table. The other
 * climbs a supplied brand-to-chains map to the topmost parent of a code. The climb records visited
 * codes in a static list guarded by a lock, and clears that list on both stopping branches, so a
 * finished call leaves it empty.
 */
using System.Collections.Generic;
using System.Linq;

namespace Fenvato.Core.Helpers
{
	public static class VendorInfoHelper
	{
		/// <summary>
		/// Upper-cases the code before the lookup, so "hl" finds the same entry as "HL". An unknown
		/// code returns null, and brandCode must not be null.
		/// </summary>
		public static string GetBrandNameByCode(string brandCode)
		{
			string brandName;
			hotelBrands.TryGetValue(brandCode.ToUpper(), out brandName);
			return brandName;
		}

		/// <summary>
		/// Receiving all brands with parents brands
		/// 
		/// Example: Fenvato.Common.PoIData.HotelBrands.AllBrandsWithChains;
		/// 
		/// </summary>
		public static string GetParentBrandCode(string brandCode, Dictionary<string, IEnumerable<string>> allBrandsWithChains)
		{
			lock (checkedBrandCodes)
			{
				// A parent is any entry whose chain list contains the code, compared without
				// regard to case.
				var parentBrands = allBrandsWithChains.Where(brand => brand.Value.Any(chain => chain.Equals(brandCode, System.StringComparison.InvariantCultureIgnoreCase))).ToList();
				if (parentBrands.Count() == 0)
				{
					// parent brand is not found finish method execution
					checkedBrandCodes.Clear();
					return brandCode;
				}

				// When there are several parents, the one with the longest chain list wins.
				// OrderByDescending is stable, so ties keep the map's enumeration order.
				var brandWithMaxChainLength = parentBrands.OrderByDescending(x => x.Value.Count()).First();
				// Stops on a repeat so that cycles end. With {X:[Y], Y:[X]}, a call for X records
				// X and moves to Y, then finds X already visited and returns X.
				if (checkedBrandCodes.Contains(brandWithMaxChainLength.Key))
				{
					checkedBrandCodes.Clear();
					return brandWithMaxChainLength.Key;
				}

				// The visited list is static; the lock keeps each walk's state to one thread at a
				// time, and the recursive call re-enters the same lock.
				checkedBrandCodes.Add(brandCode);
				// Walk example: with {A:[B], B:[C]}, C moves to B and B moves to A. A has no
				// parent, so "A" is returned.
				return GetParentBrandCode(brandWithMaxChainLength.Key, allBrandsWithChains);
			}
		}

		private static readonly Dictionary<string, string> hotelBrands = new Dictionary<string, string>
																		 {
																			 { "6C", "INTERCONTINENTAL HOTELS GROUP" },
																			 { "BX", "COLUMBUS RESERVATION SERVICE" },
																			 { "CW", "CARLSON HOSPITALITY WORLDWIDE BRANDS" },
																			 { "EC", "EXCLUSIVELY CHOICE" },
																			 { "EH", "ALL BRANDS FOR HILTON" },
																			 { "EM", "ALL MARRIOTT BRANDS" },
																			 { "EQ", "EATON HOTELS AND RESORTS" },
																			 { "EW", "EXCLUSIVE WORLDHOTELS" },
																			 { "FW", "FAIRMONT WORLDWIDE" },
																			 { "GL", "GLOBAL HOTEL ALLIANCE" },
																			 { "GT", "GOLDEN TULIP" },
																			 { "HH", "HILTON USA/CONRAD INTERNATIONAL HOTELS" },
																			 { "HL", "HILTON HOTELS" },
																			 { "JY", "JOLLY HOTELS" },
																			 { "LO", "LANGHAM HOTELS INTERNATIONAL" },
																			 { "NH", "NH  HOTELS" },
																			 { "NK", "NIKKO HOTELS INTERNATIONAL" },
																			 { "NN", "LOUVRE HOTELS" },
																			 { "NS", "NH HOTEL GROUP" },
																			 { "OC", "OKURA HOTELS AND RESORTS" },
																			 { "PV", "PREFERRED HOTEL GROUP" },
																			 { "RD", "RADISSON HOTELS WORLDWIDE" },
																			 { "RT", "ACCOR RESERVATION SERVICES" },
																			 { "SI", "SHERATON HOTELS CORPORATION" },
																			 { "SW", "ALL STARWOOD BRANDS" },
																			 { "SX", "SUPRANATIONAL HOTELS" },
																			 { "TC", "TRAVELCLICK INC" },
																			 { "TR", "WYNDHAM REWARDS" },
																			 { "UM", "COMMUNE HOTELS" },
																			 { "VH", "VANTAGE" },
																			 { "VR", "ELSAVAN VACATION RENTALS" },
																			 { "WH", "W HOTELS" },
																			 { "WI", "WESTIN HOTELS AND RESORTS" },
																		 };

		private static readonly List<string> checkedBrandCodes = new List<string>();
	}
}
