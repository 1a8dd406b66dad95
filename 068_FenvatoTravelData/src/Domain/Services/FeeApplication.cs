/*
 * Pairs an optional fee application type with a fee value kept as a string; both are set only
 * inside the assembly.
 */
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Services
{
    public class FeeApplication
    {
        #region Public Properties

        public FeeApplicationType? FeeApplicationType { get; internal set; }
        public string FeeValue { get; internal set; }

        #endregion
    }
}
