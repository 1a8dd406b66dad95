using System.Collections.Generic;
using Fenvato.Smartpoint.Plugins.APISManager.Models;

namespace Fenvato.Smartpoint.Plugins.APISManager.Helpers
{
    public class PaxModelComparer : IEqualityComparer<PaxModel>
    {
        #region IEqualityComparer<PaxModel> Members

        /// <summary>
        /// Boolean for comparing PaxModel objects. Two PaxModels are considered equal if their Names, MiddleNames and SurNames are equal.
        /// </summary>
        /// <param name="x">first PaxModel to compare to</param>
        /// <param name="y">PaxModel to compare against</param>
        /// <returns>Returns true if PaxModel objects are the equals</returns>
        public bool Equals(PaxModel x, PaxModel y)
        {
            // The comparison is exact and case-sensitive on all three name parts. A null argument
            // throws.
            return (x.Name == y.Name && x.MiddleName == y.MiddleName && x.SurName == y.SurName);
        }

        /// <summary>
        /// Return the hash code for a PaxModel object, taken from its lower-cased string form.
        /// </summary>
        /// <param name="obj"> Model the has code is being fetched from</param>
        /// <returns> hash code of the model</returns>
        public int GetHashCode(PaxModel obj)
        {
            // Equal models must give equal hashes, which holds only while ToString depends solely
            // on the three name fields compared above.
            return obj.ToString().ToLower().GetHashCode();
        }
        #endregion
    }
}
