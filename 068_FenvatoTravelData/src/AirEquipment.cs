using Fenvato.TravelData.Cache;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents an equipment type in an AirFlifo
    /// </summary>
    public sealed class AirEquipment
    {
        /// <summary>
        /// Construct a new AirEquipment
        /// </summary>
        /// <param name="code">The equipment code</param>
        public AirEquipment(string code)
        {
            // Code is kept even when the cache has no matching row; in that case Name and
            // ShortName stay null.
            Code = code;

            // The equipment name is looked up in the cache at construction time, so later changes
            // to the cache are not reflected in this instance.
            CacheDataset.EquipmentTypeRow row = CacheHelper.GetEquipment(code);
            if (row == null)
            {
                return;
            }

            Name = row.Name;
            ShortName = row.ShortName;
        }

        /// <summary>
        /// Construct a new AirEquipment
        /// </summary>
        /// <param name="code">The equipment code</param>
        /// <param name="changeOfPlane">True if this is a change of plane</param>
        public AirEquipment(string code, bool changeOfPlane)
        {
            Code = code;
            ChangeOfPlane = changeOfPlane;

            // This overload fills only Name from the cache row; ShortName stays null.
            CacheDataset.EquipmentTypeRow row = CacheHelper.GetEquipment(code);
            if (row == null)
            {
                return;
            }

            Name = row.Name;
        }

        /// <summary>
        /// Gets a value indicating whether this equipment is used after a change of plane.
        /// </summary>
        public bool ChangeOfPlane { get; internal set; }

        /// <summary>
        /// Gets the equipment code.
        /// </summary>
        public string Code { get; internal set; }
        /// <summary>
        /// Get the Equipment short name
        /// </summary>
        public string ShortName { get; internal set; }
        
        /// <summary>
        /// Gets the equipment name.
        /// </summary>
        public string Name { get; internal set; }

        /// <summary>
        /// Return this AirEquipment as a string as its code.
        /// </summary>
        /// <returns>The code for this AirEquipment.</returns>
        public override string ToString()
        {
            return Code;
        }
    }
}
