/*
 * Describes airline segment status codes, each a two-character code with a full name and an
 * optional short name taken from hard-coded tables. The public constructor fills Name and
 * ShortName by passing its code to a switch lookup. The collection property and
 * GetAllSegmentStatus instead build whole lists from list-building methods, whose entries come
 * from a private constructor that skips that lookup. The switch and the lists are written out
 * separately, so an entry added to one does not appear in the others. AllSegmentStatus caches the
 * general list in a static field, while GetAllSegmentStatus picks a table by GDS and rebuilds it
 * on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace Fenvato.TravelData
{
    /// <summary>
    /// An enumeration of the known Segment Status codes;
    /// </summary>
    public sealed class SegmentStatus
    {
        /// <summary>
        /// Cached copy of the general list. It is filled on the first read of AllSegmentStatus and
        /// returned unchanged afterwards, so every later caller shares the same instances.
        /// </summary>
        private static ReadOnlyCollection<SegmentStatus> _segmentStatusCollection;

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="code">Two character code for this status.</param>
        public SegmentStatus(string code){
            // Length is checked before trimming, so a padded code such as " K" passes here, is
            // trimmed to "K", finds no match and leaves Name and ShortName null. A null, empty,
            // one-character or three-character code throws ArgumentException.
            if (string.IsNullOrEmpty(code) || code.Length != 2)
            {
                throw new ArgumentException("Code must be two characters", "code");
            }
            // Trim runs after validation, so Code may end up shorter than two characters.
            Code = code.Trim();
            // The lookup is exact and case-sensitive: "HK" gives Name "Confirmed" and an empty
            // ShortName, while "hk" matches nothing. The returned instance is used only to copy
            // its two names and is then discarded.
            var oResult = GetSegmentStatus(Code);
            if (oResult==null)
            {
                // An unknown code still produces a usable object with only Code set; for "ZZ",
                // Description then reads "ZZ - ".
                return;
            }
            this.Name = oResult.Name;
            this.ShortName = oResult.ShortName;
        }
        
        /// <summary>
        /// Private constructor to support collection setup.
        /// </summary>
        private SegmentStatus() {
            this.Code = "00";
            this.Name = string.Empty;
            this.ShortName = string.Empty;
        }

        /// <summary>
        /// Private constructor to support collection setup.
        /// </summary>
        private SegmentStatus(string code, string name, string shortName) {
            // Applies the same length rule as the public constructor, but the code is neither
            // trimmed nor looked up. This lets the tables supply names directly, and it keeps
            // GetSegmentStatus(string) from calling back into itself when it builds its results.
            if (string.IsNullOrEmpty(code) || code.Length != 2)
            {
                throw new ArgumentException("Code must be two characters", "code");
            }
            Code = code;
            this.Name = name;
            this.ShortName = shortName;
        }

        /// <summary>
        /// The two character code for this status item.
        /// </summary>
        public string Code
        {
            get;
            internal set;
        }
        
        /// <summary>
        /// The short name of the status line.
        /// </summary>
        public string ShortName
        {
            get;
            internal set;
        }

        /// <summary>
        /// The full name of the status item.
        /// </summary>
        public string Name
        {
            get;
            internal set;
        }

        /// <summary>
        /// A formatted description.
        /// </summary>
        public string Description
        {
            get
            {
                // Uses the same format as ToString, so HK yields "HK - Confirmed"; ShortName is
                // not part of it.
                return string.Format("{0} - {1}", Code, Name);
            }
        }
        
    
        /// <summary>
        /// Complete collection of all Segment Status codes.
        /// </summary>
        public static ReadOnlyCollection<SegmentStatus> AllSegmentStatus
        {
            get
            {
                // Built from the general list, so it includes YK and has no DS. Neither the Apollo
                // filter nor the Garrino table from GetAllSegmentStatus is applied here.
                if (_segmentStatusCollection == null)
                {
                    // ReadOnlyCollection wraps the new list, so callers cannot add or remove
                    // entries, though the items' internal setters stay reachable inside the
                    // assembly.
                    _segmentStatusCollection = new ReadOnlyCollection<SegmentStatus>(GetSegmentStatus());
                }
                return _segmentStatusCollection;
            }
        }

		/// <summary>
		/// Will return the list of all Segment Status codes specific to a GDS.
		/// <param name="gds">The gds to get the segment status codes list for</param>
		/// </summary>
		public static ReadOnlyCollection<SegmentStatus> GetAllSegmentStatus(Gds gds)
		{
			// Chooses the table by GDS: Garrino gets its own table, Apollo gets the general list
			// without YK, and any other value gets the full general list. Unlike AllSegmentStatus,
			// each branch builds fresh instances, so the result never shares objects with the
			// cached collection.
			if (gds == Gds.Garrino)
				return GetSegmentStatusForGarrino().AsReadOnly();
			else if (gds == Gds.Apollo) {
				var resultList = GetSegmentStatus();
				if (resultList == null) return null;
				// Filters by comparing Code strings; for Apollo the result keeps every general
				// entry except YK, in the same order as the general list.
				return resultList
					.Where(x => !x.Code.Equals("YK"))
					.ToList().AsReadOnly();
			}
			else
				return GetSegmentStatus().AsReadOnly();
		}


		/// <summary>
		/// Gives the same text as Description, for example "SS - Sold".
		/// </summary>
		public override string ToString()
		{
		    return $"{Code} - {Name}";
		}

        /// <summary>
        /// A separate, smaller table used only for Garrino. It includes DS, which the general list
        /// has no entry for. A new list is built on every call, so callers may change it freely.
        /// </summary>
        private static List<SegmentStatus> GetSegmentStatusForGarrino() {

            var results = new List<Fenvato.TravelData.SegmentStatus>();
            results.Add(new Fenvato.TravelData.SegmentStatus("DS", "Desired Segment", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("GK", "Confirmed (Passive)", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("HK", "Confirmed", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("HL", "Waitlisted", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("HN", "Requested", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("HS", "Sold", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("HC", "Cancelled", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("IN", "Requested", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("IS", "If not holding - Sell", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("IX", "If holding - Cancel", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("LL", "Waitlisted", string.Empty));
            // MK is the only Garrino entry with a short name; every other entry here passes an
            // empty ShortName.
            results.Add(new Fenvato.TravelData.SegmentStatus("MK", "Status Confirmed Passive MK", "Passive"));
            results.Add(new Fenvato.TravelData.SegmentStatus("ML", "Was listed, moved to new flight", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("NN", "Requested", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("PB", "Waitlisted", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("PD", "Waitlisted", string.Empty));
            // YK stays in the Garrino table even though the Apollo branch drops it from the
            // general list.
            results.Add(new Fenvato.TravelData.SegmentStatus("YK", "Passive", string.Empty));

            return results;
        }

        /// <summary>
        /// Maps one code to a freshly built status, or returns null when no case matches; it backs
        /// the public constructor. Matching is exact, so lowercase or padded codes fall through to
        /// null.
        /// </summary>
        private static SegmentStatus GetSegmentStatus(string code) {
            switch (code) {
                case "AK":
                    return new Fenvato.TravelData.SegmentStatus("AK", "Confirmed (Passive)", string.Empty);
                case "AL":
                    return new Fenvato.TravelData.SegmentStatus("AL", "Waitlisted (Passive)", string.Empty);
                case "AN":
                    return new Fenvato.TravelData.SegmentStatus("AN", "Requested (Passive)", string.Empty);
                case "BK":
                    return new Fenvato.TravelData.SegmentStatus("BK", "Confirmed (Passive)", string.Empty);
                case "BN":
                    return new Fenvato.TravelData.SegmentStatus("BN", "Requested (Passive)", string.Empty);
                case "DL":
                    return new Fenvato.TravelData.SegmentStatus("DL", "No action", string.Empty);
                case "GK":
                    return new Fenvato.TravelData.SegmentStatus("GK", "Confirmed (Passive)", string.Empty);
                case "HA":
                    return new Fenvato.TravelData.SegmentStatus("HA", "Have Requested", "Have Requested");
                case "HD":
                    return new Fenvato.TravelData.SegmentStatus("HD", "Holding confirmed - EMD required", "Confirmed");
				// HD, HI and KD share the short name "Confirmed", while other confirmed codes such
				// as HK and KK leave ShortName empty.
				case "HI":
					return new Fenvato.TravelData.SegmentStatus("HI", "Holding Confirmed- EMD Issued", "Confirmed");
                case "HK":
                    return new Fenvato.TravelData.SegmentStatus("HK", "Confirmed", string.Empty);
                case "HL":
                    return new Fenvato.TravelData.SegmentStatus("HL", "Waitlisted", string.Empty);
                case "HN":
                    return new Fenvato.TravelData.SegmentStatus("HN", "Requested", string.Empty);
                case "HS":
                    return new Fenvato.TravelData.SegmentStatus("HS", "Sold", string.Empty);
                case "HW":
                    return new Fenvato.TravelData.SegmentStatus("HW", "Have Waitlisted", "Have Waitlisted");
                case "HX":
                    return new Fenvato.TravelData.SegmentStatus("HC", "Cancelled", string.Empty);
                case "IN":
                    return new Fenvato.TravelData.SegmentStatus("IN", "Requested", string.Empty);
                case "IS":
                    return new Fenvato.TravelData.SegmentStatus("IS", "If not holding - Sell", string.Empty);
                case "IX":
                    return new Fenvato.TravelData.SegmentStatus("IX", "If holding - Cancel", string.Empty);
				case "KD":
					return new Fenvato.TravelData.SegmentStatus("KD", "Service Confirmed - EMD required", "Confirmed");
                case "KK":
                    return new Fenvato.TravelData.SegmentStatus("KK", "Confirmed", string.Empty);
                case "KL":
                    return new Fenvato.TravelData.SegmentStatus("KL", "Confirmed from waitlist", string.Empty);
                case "LL":
                    return new Fenvato.TravelData.SegmentStatus("LL", "Waitlisted", string.Empty);
                case "MK":
                    return new Fenvato.TravelData.SegmentStatus("MK", "Status Confirmed Passive MK", "Passive");
                case "ML":
                    return new Fenvato.TravelData.SegmentStatus("ML", "Was listed, moved to new flight", string.Empty);
                case "MO":
                    return new Fenvato.TravelData.SegmentStatus("MO", "Manual override", string.Empty);
                case "NN":
                    return new Fenvato.TravelData.SegmentStatus("NN", "Requested", string.Empty);
                case "NO":
                    return new Fenvato.TravelData.SegmentStatus("NO", "No action", string.Empty);
                case "OX":
                    return new Fenvato.TravelData.SegmentStatus("OX", "Cancel only if requested", string.Empty);
                case "PA":
                    return new Fenvato.TravelData.SegmentStatus("PA", "Waitlisted", string.Empty);
                case "PB":
                    return new Fenvato.TravelData.SegmentStatus("PB", "Waitlisted", string.Empty);
                case "PD":
                    return new Fenvato.TravelData.SegmentStatus("PD", "Waitlisted", string.Empty);
                case "PN":
                    return new Fenvato.TravelData.SegmentStatus("PN", "Pending confirmation", string.Empty);
                case "RR":
                    return new Fenvato.TravelData.SegmentStatus("RR", "Reconfirmed flight", string.Empty);
                case "SC":
                    return new Fenvato.TravelData.SegmentStatus("SC", "Confirmed", string.Empty);
                case "SD":
                    return new Fenvato.TravelData.SegmentStatus("SD",
                                                                    "Sched Change/EMD Previously Issued",
                                                                    "Sched Change");
                case "SS":
                    return new Fenvato.TravelData.SegmentStatus("SS", "Sold", string.Empty);
                case "TK":
                    return new Fenvato.TravelData.SegmentStatus("TK", "Confirmed", string.Empty);
                case "TL":
                    return new Fenvato.TravelData.SegmentStatus("TL", "Waitlisted", string.Empty);
                case "UC":
                    return new Fenvato.TravelData.SegmentStatus("UC", "Unable - waitlist closed", string.Empty);
                case "UN":
                    return new Fenvato.TravelData.SegmentStatus("UN", "Unable - flight does not operate", string.Empty);
                case "US":
                    return new Fenvato.TravelData.SegmentStatus("US", "Unable - waitlisted", string.Empty);
                case "UU":
                    return new Fenvato.TravelData.SegmentStatus("UU", "Unable - have waitlisted", string.Empty);
                case "WK":
                    return new Fenvato.TravelData.SegmentStatus("WK", "Unable", string.Empty);
                case "XK":
                    return new Fenvato.TravelData.SegmentStatus("XK", "Cancel (no message sent)", string.Empty);
                case "XX":
                    return new Fenvato.TravelData.SegmentStatus("XX", "Cancel", string.Empty);
                case "ZK":
                    return new Fenvato.TravelData.SegmentStatus("ZK", "Confirmed (Passive)", string.Empty);
                case "YK":
                    return new Fenvato.TravelData.SegmentStatus("YK", "Passive", string.Empty);
                // DS is found here but is not in the general list; it is listed only for Garrino.
                case "DS":
                    return new Fenvato.TravelData.SegmentStatus("DS", "Desired Segment", string.Empty);
            }

            // Null tells the public constructor to keep Name and ShortName unset.
            return null;
        }

        /// <summary>
        /// The ordered master list behind AllSegmentStatus and the non-Garrino results. Each call
        /// builds new instances. Items are compared by reference, so a lookup by code needs to
        /// compare Code.
        /// </summary>
        private static List<SegmentStatus> GetSegmentStatus() {
            // Entries keep the order in which they are added here, and callers of AllSegmentStatus
            // and GetAllSegmentStatus see that order. Only HA, HD, HI, HW, KD, MK and SD carry a
            // non-empty ShortName.
            var results = new List<Fenvato.TravelData.SegmentStatus>();
            results.Add(new Fenvato.TravelData.SegmentStatus("AK", "Confirmed (Passive)", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("AL", "Waitlisted (Passive)", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("AN", "Requested (Passive)", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("BK", "Confirmed (Passive)", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("BN", "Requested (Passive)", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("DL", "No action", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("GK", "Confirmed (Passive)", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("HA", "Have Requested", "Have Requested"));
			results.Add(new Fenvato.TravelData.SegmentStatus("HD", "Holding confirmed - EMD required","Confirmed"));
			results.Add(new Fenvato.TravelData.SegmentStatus("HI", "Holding Confirmed- EMD Issued", "Confirmed"));
            results.Add(new Fenvato.TravelData.SegmentStatus("HK", "Confirmed", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("HL", "Waitlisted", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("HN", "Requested", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("HS", "Sold", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("HW", "Have Waitlisted", "Have Waitlisted"));
            results.Add(new Fenvato.TravelData.SegmentStatus("HC", "Cancelled", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("IN", "Requested", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("IS", "If not holding - Sell", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("IX", "If holding - Cancel", string.Empty));
			results.Add(new Fenvato.TravelData.SegmentStatus("KD", "Service Confirmed - EMD required", "Confirmed"));
            results.Add(new Fenvato.TravelData.SegmentStatus("KK", "Confirmed", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("KL", "Confirmed from waitlist", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("LL", "Waitlisted", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("MK", "Status Confirmed Passive MK", "Passive"));
            results.Add(new Fenvato.TravelData.SegmentStatus("ML", "Was listed, moved to new flight", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("MO", "Manual override", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("NN", "Requested", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("NO", "No action", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("OX", "Cancel only if requested", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("PA", "Waitlisted", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("PB", "Waitlisted", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("PD", "Waitlisted", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("PN", "Pending confirmation", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("RR", "Reconfirmed flight", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("SC", "Confirmed", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("SD", "Sched Change/EMD Previously Issued", "Sched Change"));
            results.Add(new Fenvato.TravelData.SegmentStatus("SS", "Sold", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("TK", "Confirmed", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("TL", "Waitlisted", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("UC", "Unable - waitlist closed", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("UN", "Unable - flight does not operate", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("US", "Unable - waitlisted", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("UU", "Unable - have waitlisted", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("WK", "Unable", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("XK", "Cancel (no message sent)", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("XX", "Cancel", string.Empty));
            results.Add(new Fenvato.TravelData.SegmentStatus("YK", "Confirmed (Passive)", string.Empty));
            
            return results;
        }
    }
}
