/*
 * Names ticket preferences as title-case text: commission as an amount or a percentage, three
 * numbered endorsements and a tour code.
 */
namespace Fenvato.Smartpoint.Enterprise.Utilities.Constants
{
    public abstract class TicketPreferenceTypes
    {
        public const string CommisionAmount = "Commission Amount";
        public const string CommisionPercentage = "Commission Percentage";
        public const string Endorsement1 = "Endorsement 1";
        public const string Endorsement2 = "Endorsement 2";
        public const string Endorsement3 = "Endorsement 3";
        public const string TourCode = "Tour Code";
    }
}
