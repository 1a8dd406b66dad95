/*
 * Describes an ancillary group by a group code, an optional subgroup code and a name, all fixed at
 * construction; two predefined group codes are exposed as constants.
 */
namespace Fenvato.Common.Controls.AncillaryServices
{
    public class AncillaryGroup : DataModelBase
    {
        public const string BaggageGroupCode = "BG";

        public const string PetTypeGroupCode = "PT";

        public string GroupCode { get; private set; }

        public string SubGroupCode { get; private set; }

        public string Name { get; private set; }

        /// <summary>
        /// Chains to the three-argument constructor with an empty subgroup, so SubGroupCode is an
        /// empty string rather than null.
        /// </summary>
        public AncillaryGroup(string groupCode, string name)
            : this(groupCode, string.Empty, name)
        {
            GroupCode = groupCode;
            Name = name;
        }

        public AncillaryGroup(string groupCode, string subGroupCode, string name)
        {
            GroupCode = groupCode;
            SubGroupCode = subGroupCode;
            Name = name;
        }
    }
}
