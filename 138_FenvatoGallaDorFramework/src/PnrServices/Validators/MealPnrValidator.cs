/*
 * Passes when the booking has no air segments, or when the count of SSRs with a meal code is at
 * least air segments times passengers. For example, 2 segments and 3 passengers need 6 meal SSRs.
 */
using System.Linq;
using Fenvato.TravelData;

namespace Fenvato.GallaDor.Framework.PnrServices.Validators
{
    internal sealed class MealPnrValidator : IPnrValidator
    {
        private readonly string[] mealList = new[] { "AVML", "BBML", "BLML", "CHML", "DBML", "FPML", "GFML", "HNML", "KSML", "LCML", "LFML", "LSML", "MOML", "NLML", "RVML", "SFML", "SPML", "VGML", "VJML", "VLML", "VGML", "VJML", "VLML" };

        public string CommandText
        {
            get { return "MEAL PREF"; }
        }

        public bool Validate(BookingFile booking)
        {
            if (!booking.AirSegments.Any()) return true;
            int airSegments = booking.AirSegments.Count() * booking.Passengers.Count();
            // This counts SSRs, not passengers with a meal, so any mix of meal SSRs that reaches
            // the product passes.
            int result = booking.ProgrammaticSsrs.Count(j => mealList.Contains(j.Code));
            return result >= airSegments;
        }
    }
}
