/*
 * Passes when each passport DOCS SSR with at least seven slash-separated fields has, in its
 * seventh field, a date at least 180 days after today. SSRs with fewer fields are ignored, and a
 * booking with no SSRs passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.TravelData;

namespace Fenvato.GallaDor.Framework.PnrServices.Validators
{
    internal class PassportExpirationPnrValidator: IPnrValidator
    {
        public string CommandText
        {
            get { return "PASSPORT EXPIRATION"; }
        }

        public bool Validate(BookingFile booking)
        {
            if (!booking.ProgrammaticSsrs.Any()) return true;
            List<BookingFileProgrammaticSsr> jsons = booking.ProgrammaticSsrs.Where(j => j.Code.Equals("DOCS") && j.Text.StartsWith("P/")).ToList();
            // Convert.ToDateTime parses with the current culture and throws on text it cannot
            // read.
            return jsons.Select(ssr => ssr.Text.Split('/')).Where(splitText => splitText.Count() >= 7).All(splitText => Convert.ToDateTime(splitText[6]).Date >= DateTime.Now.AddDays(180).Date);
        }
    }
}
