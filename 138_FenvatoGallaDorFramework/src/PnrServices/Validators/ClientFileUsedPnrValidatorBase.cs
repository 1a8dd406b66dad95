/*
 * Shared check for validators bound to a client file type. A subclass passes its type to the
 * constructor and supplies CommandText. Validate passes when any client file association of the
 * booking has that type, and fails when there are none.
 */
using System.Linq;
using Fenvato.TravelData;

namespace Fenvato.GallaDor.Framework.PnrServices.Validators
{
    internal abstract class ClientFileUsedPnrValidatorBase : IPnrValidator
    {
        protected ClientFileUsedPnrValidatorBase(ClientFileType fileType)
        {
            FileType = fileType;
        }

        public abstract string CommandText { get; }

        private ClientFileType FileType { get; set; }

        public bool Validate(BookingFile booking)
        {
            return booking.ClientFileAssociations.Any(j => j.FileType.Equals(FileType));
        }
    }
}
