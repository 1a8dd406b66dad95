/*
 * Finds the client file association for the current booking file, taken from the PNR helper. It
 * prefers a client file ID entry and falls back to an account code entry. It returns null when
 * there is no booking file, no associations, or no entry of either type.
 */
using Fenvato.Smartpoint.Helpers.PNR;
using Fenvato.TravelData;
using System.Linq;

namespace Fenvato.Smartpoint.Enterprise.Helpers
{
    public class BookingFileHelper
    {
        /// <summary>
        /// The one shared instance is created eagerly when the class is first used and is exposed
        /// through Instance.
        /// </summary>
        private static readonly BookingFileHelper bookingFileHelper = new BookingFileHelper();
        public static BookingFileHelper Instance
        {
            get { return bookingFileHelper; }
        }

        /// <summary>
        /// Getting Client file association from Booking file
        /// </summary>
        /// <returns></returns>
        public ClientFileAssociation GetClientFileFromBookingFile()
        {
            ClientFileAssociation clientFileAssociation = null;

            BookingFile bookingFile = PnrHelper.Instance.RetrieveCurrentBookingFileInfo();
            if (bookingFile != null && bookingFile.ClientFileAssociations != null && bookingFile.ClientFileAssociations.Any())
            {
                // The first match in list order wins. For example, with [AccountCode A,
                // ClientFileID B], B is returned. The account code lookup below runs only when no
                // ClientFileID entry exists.
                clientFileAssociation = bookingFile.ClientFileAssociations.FirstOrDefault(c => c.FileType == ClientFileType.ClientFileID);
                if (clientFileAssociation is null)
                {
                    clientFileAssociation = bookingFile.ClientFileAssociations.FirstOrDefault(c => c.FileType == ClientFileType.AccountCode);
                }
            }

            return clientFileAssociation;
        }
    }
}
