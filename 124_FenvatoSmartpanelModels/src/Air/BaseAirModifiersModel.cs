/*
 * Abstract serializable base that declares only the two operations for pushing modifiers onto air
 * legs: onto all legs, or onto the legs of one search group. It holds no state.
 */
using System;
using System.Collections.Generic;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.Smartpanel.Interfaces.Models;
using Fenvato.Smartpanel.Interfaces.Models.Air;

namespace Fenvato.Smartpanel.Models.Air
{
    [Serializable]
    public abstract class BaseAirModifiersModel : IBaseAirModifiersModel
    {
        public abstract void ApplyModifiersToLegs(IList<IAirLegModel> currentAirLegs);
        public abstract void ApplyToGroup(IList<IAirLegModel> currentAirLegs, SearchGroup currentSearchGroup);
    }
}
