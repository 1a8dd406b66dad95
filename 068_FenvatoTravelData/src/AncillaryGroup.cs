/*
 * Keeps one shared, lazily built catalogue of ancillary groups, each keyed by a group code plus an
 * optional subgroup code and named from the Resources strings. Both the AncillaryGroups property
 * and GetAncillaryGroup fill the static list through GetAncillaryGroups on first use. The lookup
 * matches the code pair ordinally, then falls back to the first entry with the same group code. If
 * nothing matches, it appends an unnamed entry, so the shared list can grow after start-up.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Properties;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Both constructors are private, so every instance comes from the built-in list or from the
    /// append step of GetAncillaryGroup.
    /// </summary>
    public sealed class AncillaryGroup
    {
        /// <summary>
        /// Null until first accessed; afterwards the same instance is returned by AncillaryGroups
        /// and extended by GetAncillaryGroup.
        /// </summary>
        private static Collection<AncillaryGroup> _ancillaryGroups;

        /// <summary>
        /// Top-level groups store an empty subgroup code, which is what a lookup passing
        /// string.Empty matches exactly.
        /// </summary>
        private AncillaryGroup(string groupCode, string name) : this(groupCode, string.Empty, name)
        {
        }

        private AncillaryGroup(string groupCode, string subGroupCode, string name)
        {
            GroupCode = groupCode;
            SubGroupCode = subGroupCode;
            Name = name;
        }

        public string GroupCode { get; internal set; }

        public string SubGroupCode { get; internal set; }

        public string Name { get; internal set; }

        public string Description
        {
            // For the "BG" entry this yields "BG - " followed by its resource name; an appended
            // unknown group gives "ZZ - " with nothing after it.
            get { return GroupCode + " - " + Name; }
        }


        public static Collection<AncillaryGroup> AncillaryGroups => _ancillaryGroups ?? (_ancillaryGroups = GetAncillaryGroups());

        public override string ToString()
        {
            // Subgroup entries print only their group code, so ("BG","AD") and ("BG","CT") both
            // show as "BG".
            return GroupCode;
        }

        public static AncillaryGroup GetAncillaryGroup(string groupCode, string subGroupCode)
        {
            if (_ancillaryGroups == null)
            {
                _ancillaryGroups = GetAncillaryGroups();
            }

            // Matching is ordinal and so case-sensitive: "bg" never matches "BG". A null
            // subGroupCode does not match the empty code stored on top-level entries, so it drops
            // to the fallback below.
            var result = _ancillaryGroups.FirstOrDefault(p =>
                string.CompareOrdinal(p.GroupCode, groupCode) == 0 && string.CompareOrdinal(p.SubGroupCode, subGroupCode) == 0);

            if (result == null)
            {
                // Takes the first entry in list order, and top-level groups are listed before
                // their subgroups. So ("BG","ZZ") returns the plain baggage entry rather than a
                // subgroup.
                result = _ancillaryGroups.FirstOrDefault(p => string.CompareOrdinal(p.GroupCode, groupCode) == 0);
                
            }

            if (result != null)
            {
                return result;
            }

            // Reached only when the group code itself is unknown. The new entry has an empty Name
            // and stays in the shared list, so a later ("ZZ", anything) lookup finds it through
            // the fallback.
            var ancillaryGroup = new AncillaryGroup(groupCode, subGroupCode, string.Empty);
            _ancillaryGroups.Add(ancillaryGroup);

            return ancillaryGroup;
        }


        /// <summary>
        /// List order matters: each top-level entry must come before its subgroup entries for the
        /// group-only fallback to pick the parent.
        /// </summary>
        private static Collection<AncillaryGroup> GetAncillaryGroups()
        {
            var ancillaryGroups = new Collection<AncillaryGroup>();

            ancillaryGroups.Add(new AncillaryGroup("BD", Resources.ANCILLARY_GROUP_TYPE_BUNDLED_SERVICE));
            ancillaryGroups.Add(new AncillaryGroup("BG", Resources.ANCILLARY_GROUP_TYPE_BAGGAGE));
            ancillaryGroups.Add(new AncillaryGroup("BG", "AD", Resources.ANCILLARY_GROUP_TYPE_BAGGAGE_ASSISTIVE_DEVICES));
            ancillaryGroups.Add(new AncillaryGroup("BG", "CT", Resources.ANCILLARY_GROUP_TYPE_BAGGAGE_CONTAINER));
            ancillaryGroups.Add(new AncillaryGroup("BG", "CY", Resources.ANCILLARY_GROUP_TYPE_BAGGAGE_CARRY_ON_HAND_BAGGAGE));
            ancillaryGroups.Add(new AncillaryGroup("BG", "IN", Resources.ANCILLARY_GROUP_TYPE_BAGGAGE_INFANT_BAGGAGE));
            ancillaryGroups.Add(new AncillaryGroup("BG", "MI", Resources.ANCILLARY_GROUP_TYPE_BAGGAGE_MUSICAL_INSTRUMENTS));
            ancillaryGroups.Add(new AncillaryGroup("BG", "NX", Resources.ANCILLARY_GROUP_TYPE_BAGGAGE_EMBARGO_NO_EXCESS));
            ancillaryGroups.Add(new AncillaryGroup("BG", "PN", Resources.ANCILLARY_GROUP_TYPE_BAGGAGE_PET_IN_HOLD));
            ancillaryGroups.Add(new AncillaryGroup("BG", "PP", Resources.ANCILLARY_GROUP_TYPE_BAGGAGE_PRE_PAID_EXCESS_BAGGAGE));
            ancillaryGroups.Add(new AncillaryGroup("BG", "SI", Resources.ANCILLARY_GROUP_TYPE_BAGGAGE_SPECIALTY_ITEM));
            ancillaryGroups.Add(new AncillaryGroup("BG", "SP", Resources.ANCILLARY_GROUP_TYPE_BAGGAGE_SPORTING_EQUIPMENT));
            ancillaryGroups.Add(new AncillaryGroup("BG", "XS", Resources.ANCILLARY_GROUP_TYPE_BAGGAGE_BAGGAGE_EXCESS));
            ancillaryGroups.Add(new AncillaryGroup("CO", Resources.ANCILLARY_GROUP_TYPE_CARBON_OFFSET));
            ancillaryGroups.Add(new AncillaryGroup("FF", Resources.ANCILLARY_GROUP_TYPE_FREQUENT_FLYER));
            ancillaryGroups.Add(new AncillaryGroup("GT", Resources.ANCILLARY_GROUP_TYPE_GROUND_TRANSPORTATION));
            ancillaryGroups.Add(new AncillaryGroup("IE", Resources.ANCILLARY_GROUP_TYPE_IN_FLIGHT_ENTERTAINMENT));
            ancillaryGroups.Add(new AncillaryGroup("LG", Resources.ANCILLARY_GROUP_TYPE_LOUNGE));
            ancillaryGroups.Add(new AncillaryGroup("MD", Resources.ANCILLARY_GROUP_TYPE_MEDICAL));
            ancillaryGroups.Add(new AncillaryGroup("ML", Resources.ANCILLARY_GROUP_TYPE_MEAL_BEVERAGE));
            ancillaryGroups.Add(new AncillaryGroup("PT", Resources.ANCILLARY_GROUP_TYPE_PETS));
            ancillaryGroups.Add(new AncillaryGroup("PT", "PC", Resources.ANCILLARY_GROUP_TYPE_PETS_PET_IN_CABIN));
            ancillaryGroups.Add(new AncillaryGroup("PT", "PH", Resources.ANCILLARY_GROUP_TYPE_PETS_PET_IN_HOLD));
            ancillaryGroups.Add(new AncillaryGroup("RO", Resources.ANCILLARY_GROUP_TYPE_RULE_OVERRIDE));
            ancillaryGroups.Add(new AncillaryGroup("SA", Resources.ANCILLARY_GROUP_TYPE_SEAT_ASSIGNMENT));
            ancillaryGroups.Add(new AncillaryGroup("SB", Resources.ANCILLARY_GROUP_TYPE_STANDBY));
            ancillaryGroups.Add(new AncillaryGroup("ST", Resources.ANCILLARY_GROUP_TYPE_STORE));
            ancillaryGroups.Add(new AncillaryGroup("TS", Resources.ANCILLARY_GROUP_TYPE_TAVEL_SERVICES));
            ancillaryGroups.Add(new AncillaryGroup("UN", Resources.ANCILLARY_GROUP_TYPE_UNACCOMPANIED_TRAVEL_ESCORT));
            ancillaryGroups.Add(new AncillaryGroup("UP", Resources.ANCILLARY_GROUP_TYPE_UPGRADES));
            ancillaryGroups.Add(new AncillaryGroup("UU", Resources.ANCILLARY_GROUP_TYPE_UNACCOMPANIED_TRAVEL_UNESCORTED));
            ancillaryGroups.Add(new AncillaryGroup("98", Resources.ANCILLARY_GROUP_TYPE_FEES_98));
            ancillaryGroups.Add(new AncillaryGroup("99", Resources.ANCILLARY_GROUP_TYPE_FEES_99));


            return ancillaryGroups;
        }
    }
}
