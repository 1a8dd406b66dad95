using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.VendorSpecific
{
    /// <summary>
    /// Represents information about a customer loyalty program
    /// </summary>
    /// <remarks>
    /// CustomerLoyaltyProgram is restricted to Construct since there is no external surface support for it
    /// </remarks>
    public class CustomerLoyaltyProgram
    {
        /// <summary>
        /// Create a new customer loyalty program instance
        /// </summary>
        /// <param name="code">IATA designator code for the loyalty program owner</param>
        /// <param name="programId">Mileage program provider ID. This ID is assigned by loyalty data source vendors (VRUs, customers and suppliers)</param>
        public CustomerLoyaltyProgram(string code, string programId)
        {
            Verify.ArgumentIsNotNullOrEmpty("code", code);
            Verify.ArgumentIsNotNullOrEmpty("programId", programId);

            Code = code;
            ProgramId = programId;
            // Every program built through this constructor is tagged as IATA.
            CodeContext = AirlineCodeContext.Iata;
        }

        /// <summary>
        /// IATA designator code for the loyalty program owner
        /// </summary>
        public string Code { get; private set; }

        /// <summary>
        /// Context that indicates the source of the code
        /// </summary>
        /// <remarks>
        /// Read-only when retrieved from the provider
        /// </remarks>
        public AirlineCodeContext CodeContext { get; private set; }

        /// <summary>
        /// Mileage program provider ID.This ID is assigned by loyalty data source vendors(VRUs, customers and suppliers)
        /// </summary>
        public string ProgramId { get; private set; }
    }
}
