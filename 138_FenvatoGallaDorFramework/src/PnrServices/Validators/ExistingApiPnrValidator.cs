/*
 * Passes when a programmatic SSR has a code equal to the document name. When the document type is
 * not empty, the SSR text must also start with that type and a slash; for example, type "P" needs
 * text starting "P/".
 */
using System.Linq;
using Fenvato.TravelData;

namespace Fenvato.GallaDor.Framework.PnrServices.Validators
{
    internal sealed class ExistingApiPnrValidator : IPnrValidator
    {
        public ExistingApiPnrValidator(string docName, string docType)
        {
            DocName = docName;
            DocType = docType;
        }

        public string CommandText
        {
            get { return "TSA"; }
        }

        private string DocName { get; set; }

        private string DocType { get; set; }

        public bool Validate(BookingFile booking)
        {
            if (!(DocType == string.Empty))
            {
                return
                booking.ProgrammaticSsrs.Any(j => j.Code.Equals(this.DocName) && j.Text.StartsWith(this.DocType+"/"));
            }
        return booking.ProgrammaticSsrs.Any(j => j.Code.Equals(this.DocName));
        }
    }
}
