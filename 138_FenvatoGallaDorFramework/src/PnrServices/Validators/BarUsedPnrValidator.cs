/*
 * Passes when the booking has at least one client file association of the business file type.
 */
using Fenvato.TravelData;

namespace Fenvato.GallaDor.Framework.PnrServices.Validators
{
    internal sealed class BarUsedPnrValidator : ClientFileUsedPnrValidatorBase
    {
        public BarUsedPnrValidator()
            : base(ClientFileType.BusinessFile)
        {
        }

        public override string CommandText
        {
            get { return "BAR USED"; }
        }
    }
}
