/*
 * Passes when the booking has at least one client file association of the personal file type.
 */
using Fenvato.TravelData;

namespace Fenvato.GallaDor.Framework.PnrServices.Validators
{
    internal sealed class ParUsedPnrValidator : ClientFileUsedPnrValidatorBase
    {
        public ParUsedPnrValidator()
            : base(ClientFileType.PersonalFile)
        {
        }

        public override string CommandText
        {
            get { return "PAR USED"; }
        }
    }
}
