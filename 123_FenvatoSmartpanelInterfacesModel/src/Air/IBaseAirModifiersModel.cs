/*
 * Declares the same two Apply methods, with the same parameters, that the availability and pricing
 * modifier interfaces declare separately.
 */
using System.Collections.Generic;
using Fenvato.Smartpanel.Enumerations;

namespace Fenvato.Smartpanel.Interfaces.Models.Air
{
    public interface IBaseAirModifiersModel
    {
        void ApplyModifiersToLegs(IList<IAirLegModel> currentAirLegs);

        void ApplyToGroup(IList<IAirLegModel> currentAirLegs, SearchGroup currentSearchGroup);
    }
}
