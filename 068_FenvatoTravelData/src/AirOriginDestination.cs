using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents an office-configured O and D.
    /// </summary>
    public sealed class AirOriginDestination
    {
        /// <summary>
        /// Default AirOriginDestination constructor for internal use only.
        /// </summary>
        /// <param name="number">Number of the AirOriginDestination.</param>
        internal AirOriginDestination(int number)
        {
            // Solutions is a live read-only view of this list.
            OriginDestinationNumber = number;
            // The list is created here so Solutions never returns null for an instance built by
            // this constructor.
            SolutionList = new List<AirOriginDestinationSolution>();
        }

        /// <summary>
        /// Gets or sets the number of the AirOriginDestination.
        /// </summary>
        public int OriginDestinationNumber { get; private set; }

        /// <summary>
        /// Gets the Solutions associated to this AirOriginDestinatio.
        /// </summary>
        public ReadOnlyCollection<AirOriginDestinationSolution> Solutions { get { return SolutionList.AsReadOnly(); } }

        /// <summary>
        /// Gets the List of AirOriginDestinationSolution's.
        /// </summary>
        internal List<AirOriginDestinationSolution> SolutionList { get; set; }
    }
}
