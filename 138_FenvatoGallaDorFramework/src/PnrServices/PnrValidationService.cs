/*
 * Runs a quality check on the booking file the booking file service currently holds, choosing
 * validators from a fixed list by their CommandText.
 */
using System.Collections.Generic;
using System.Linq;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.GallaDor.Framework.PnrServices.Validators;
using Fenvato.TravelData;

namespace Fenvato.GallaDor.Framework.PnrServices
{
    public sealed class PnrValidationService : IPnrValidationService
    {
        private IBookingFileService bookingFileService;

        public PnrValidationService(
                ITraveldataService traveldataService,
                IBookingFileService bookingFileService)
        {
            this.TraveldataService = traveldataService;
            this.bookingFileService = bookingFileService;
            // Must be created before the validators. The form of payment and frequent flyer
            // validators receive this same list instance and so share it; if it were assigned
            // afterwards, they would receive null.
            this.LastSuccessfulValidatedEntries = new List<KeyValuePair<int, string>>();
            // The order of this list decides which result ValidateQualityChecks returns when
            // several validators share a CommandText.
            this.Validators = new List<IPnrValidator>()
            {
                new BarUsedPnrValidator(),
                new CarSegmentPnrValidator(),
                new ExistingApiPnrValidator("DOCS", "///"),
                new FormOfPaymentPnrValidator(this.TraveldataService, this.LastSuccessfulValidatedEntries),
                new FrequentlyFlyerPnrValidator(this.TraveldataService, this.LastSuccessfulValidatedEntries),
                new HotelAndCarContinuityPnrValidator(),
                new HotelForOvernightStopOverPnrValidator(),
                new HotelSegmentPnrValidator(),
                new MealPnrValidator(),
                new ParUsedPnrValidator(),
                new PassportExpirationPnrValidator(),
                new SeatPreferencePnrValidator(),
                new SnippetPnrValidator(),
                new VendorLocatorPnrValidator(),
            };
        }  
        private ITraveldataService TraveldataService { set; get; }

        private List<KeyValuePair<int, string>> LastSuccessfulValidatedEntries { get; set; }

        private List<IPnrValidator> Validators { get; set; }
       


        /// <summary>
        /// Runs every validator whose CommandText equals validationType. Returns false when none
        /// matches. When several match, all of them run and only the last one's result, in list
        /// order, is returned.
        /// </summary>
        public bool ValidateQualityChecks(string validationType)
        {
            BookingFile bookingFile = this.bookingFileService.CurrentBookingFile;
            bool isValid = false;

            foreach (IPnrValidator validator in this.Validators.Where(
                validator => validator.CommandText == validationType))
            {
                isValid = validator.Validate(bookingFile);
            }

            return isValid;
        }

    }
}
