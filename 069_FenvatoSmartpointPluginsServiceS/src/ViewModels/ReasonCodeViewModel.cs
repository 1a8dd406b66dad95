using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.ServiceSegments.ViewModels
{
    /// <summary>
    /// One reason code the chosen carrier offers for a service segment (an RFIC sub-code with its
    /// fee description), as the reason code list shows it.
    /// </summary>
    public class ReasonCodeViewModel
    {
        public ReasonCodeViewModel(AirlineEmdData airlineEmdDetail)
        {
            AirlineEmdDetail = airlineEmdDetail;
        }

        /// <summary>
        /// Gets the carrier's EMD data row behind this reason code.
        /// </summary>
        public AirlineEmdData AirlineEmdDetail { get; private set; }

        /// <summary>
        /// Gets the text of the list entry, e.g. "0B5 - SEAT ASSIGNMENT".
        /// </summary>
        public string Description
        {
            get { return AirlineEmdDetail.RficsCode + " - " + AirlineEmdDetail.FeeDescription; }
        }

        public override string ToString()
        {
            return Description;
        }
    }
}
