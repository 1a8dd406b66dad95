/*
 * Builds display models for a traveler panel from PNR details and client files.
 * GetTravelerInfoDisplayModel copies PNR fields and derives Has* flags that tell the view which
 * sections have content. It then fills the agency, business and personal client file lists through
 * SetClientFilesInfo, which UpdateClientFilesInfo also uses to refresh them later. Each client
 * file becomes a ClientFileDisplayModel whose Lines are fixed-width text: a header with PCC,
 * titles and creation date, a file-type tag, then one formatted string per file line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Fenvato.Controls.Models;
using Fenvato.Core.Domain;
using Fenvato.Core.Domain.ClientFile;
using Fenvato.Core.Domain.Pnr;
using Fenvato.Core.Interfaces;

namespace Fenvato.Controls.Factories
{
    public class TravelerInfoDisplayFactory
    {
        /// <summary>
        /// Get Traveler info display model from Pnr data
        /// </summary>
        /// <param name="pnrDetails"></param>
        /// <param name="clientFiles"></param>
        /// <returns></returns>
        public static TravelerInfoDisplayModel GetTravelerInfoDisplayModel(IPnrDetails pnrDetails, IEnumerable<IClientFile> clientFiles = null)
        {
            // Null PNR details give an empty model rather than null.
            if (pnrDetails == null)
                return new TravelerInfoDisplayModel();

            // Passengers never stays null here, and ItineraryData is copied into a list.
            // HasTicketingIssue is false both for a missing issue and for TicketingType.None.
            var model = new TravelerInfoDisplayModel
            {
                FrequentFlyerCards = pnrDetails.FrequentFlyerCards,
                Remarks = pnrDetails.Remarks,
                CustomerAddress = pnrDetails.CustomerAddress,
                PhoneNumbers = pnrDetails.PhoneNumbers,
                DeliveryAddress = pnrDetails.DeliveryAddress,
                EmailAddresses = pnrDetails.EmailAddresses,
                PaymentInfo = pnrDetails.PaymentInfo,
                TicketingIssue = pnrDetails.TicketingIssue,
                Passengers = pnrDetails.Passengers ?? new List<PnrPassenger>(),
                PassengerCustomInfoString = pnrDetails.PassengerInfoStrings,
                ItineraryData = pnrDetails.ItineraryData?.ToList(),
                IsOnePData = pnrDetails.IsOnePData,
                HasMilesMembershipData = pnrDetails.FrequentFlyerCards != null && pnrDetails.FrequentFlyerCards.Any(),
                HasRemarks = pnrDetails.Remarks != null && pnrDetails.Remarks.Any(),
                HasPaymentInfo = pnrDetails.PaymentInfo != null,
                HasPhoneNumbers = pnrDetails.PhoneNumbers != null && pnrDetails.PhoneNumbers.Any(),
                HasTicketingIssue = pnrDetails.TicketingIssue != null && pnrDetails.TicketingIssue?.TicketingType != TicketingType.None,
                HasItineraryData = pnrDetails.ItineraryData?.Any() == true
            };

            // These summary flags read flags set in the initializer, so they must be computed
            // after it.
            model.HasPassengerInfo = model.HasMilesMembershipData || model.HasRemarks;
            model.HasTicketingInfo = model.HasTicketingIssue || model.HasPaymentInfo;

            SetClientFilesInfo(model, clientFiles);

            return model;
        }

        /// <summary>
        /// Update travelerInfoDisplayModel with new clientfiles
        /// </summary>
        /// <param name="travelerInfoDisplayModel"></param>
        /// <param name="clientFiles"></param>
        public static void UpdateClientFilesInfo(TravelerInfoDisplayModel travelerInfoDisplayModel, IEnumerable<IClientFile> clientFiles = null)
        {
            // With null clientFiles the model's existing client file lists are kept, not cleared.
            SetClientFilesInfo(travelerInfoDisplayModel, clientFiles);
        }

        /// <summary>
        /// Get Model for Clientfile
        /// </summary>
        /// <param name="clientFile"></param>
        /// <returns></returns>
        public static ClientFileDisplayModel GetClientFileDisplayModel(IClientFile clientFile)
        {
            if (clientFile == null)
                return new ClientFileDisplayModel();

            // A null Lines collection adds no lines.
            var lines = clientFile.Lines?.Select(StringifyLine).ToList();
            if (lines == null)
                lines = new List<string>();

            string header = StringifyHeader(clientFile);
            string typeString = StringifyFileType(clientFile.ClientFileType);
            
            // Output order is header, file-type tag, then the file lines; an empty header or type
            // tag is left out.
            var formattedLines = new List<string>();
            if (!string.IsNullOrEmpty(header))
            {
                formattedLines.Add(header);
            }

            if (!string.IsNullOrEmpty(typeString))
            {
                formattedLines.Add(typeString);
            }

            formattedLines.AddRange(lines);

            return new ClientFileDisplayModel
            {
                Lines = formattedLines,
                BusinessTitle = clientFile.BusinessTitle,
                PersonalTitle = clientFile.PersonalTitle
            };
        }

        private static void SetClientFilesInfo(TravelerInfoDisplayModel travelerInfoModel, IEnumerable<IClientFile> clientFiles)
        {
            // Null leaves all three lists as they are.
            if (clientFiles == null)
                return;

            // clientFiles is enumerated once per list, and files of any other type end up in none
            // of them.
            travelerInfoModel.AgencyClientFiles = clientFiles.Where(x => x.ClientFileType == Core.Domain.TravelScreen.ClientFileType.Agency).Select(GetClientFileDisplayModel).ToList();
            travelerInfoModel.BusinessClientFiles = clientFiles.Where(x => x.ClientFileType == Core.Domain.TravelScreen.ClientFileType.Business).Select(GetClientFileDisplayModel).ToList();
            travelerInfoModel.PersonalClientFiles = clientFiles.Where(x => x.ClientFileType == Core.Domain.TravelScreen.ClientFileType.Personal).Select(GetClientFileDisplayModel).ToList();
        }

        /// <summary>
        /// Values other than Personal and Business give an empty string, which makes
        /// StringifyHeader leave out the preference prefix and its spacing.
        /// </summary>
        private static string StringifyTravelscreenPreferenceType(TravelScreenPreferencesType type)
        {
            switch (type)
            {
                case TravelScreenPreferencesType.Personal:
                    return $"PREF-P";
                case TravelScreenPreferencesType.Business:
                    return "PREF-B";
            }

            return string.Empty;
        }

        /// <summary>
        /// Unmatched types return an empty string, which GetClientFileDisplayModel omits.
        /// </summary>
        private static string StringifyFileType(Core.Domain.TravelScreen.ClientFileType type)
        {
            switch (type)
            {
                case Core.Domain.TravelScreen.ClientFileType.Personal:
                    return "PERSONALFILE";
                case Core.Domain.TravelScreen.ClientFileType.Business:
                    return "BUSINESSFILE";
                case Core.Domain.TravelScreen.ClientFileType.Agency:
                    return "AGENCYFILE";
                default:
                    return string.Empty;
            }
        }

        private static string StringifyHeader(IClientFile file)
        {
            string pcc = file.PccCode;
            string agencyTitle = file.AgencyTitle;
            string openDayTime = StringifyTravelscreenPreferenceType(file.TravelScreenPreferences);
            // Day, abbreviated month and two-digit year in invariant culture, upper-cased, always
            // 7 characters.
            string date = file.CreationDate.ToString("ddMMMyy", CultureInfo.InvariantCulture).ToUpper();

            // open date line
            var openDayString = new StringBuilder(openDayTime);
            if (openDayString.Length > 0)
            {
                // {string.Empty,6} pads an empty string to width 6, giving six spaces between the
                // preference tag and the date.
                openDayString.Append($"{string.Empty,6}");
            }

            openDayString.Append(date);

            string datesString = openDayString.ToString();

            // title/file 
            StringBuilder titleString = new StringBuilder($"{pcc}/{agencyTitle}");

            // Business files add "/BusinessTitle" and personal files add
            // "/BusinessTitle-PersonalTitle"; agency files keep just "PCC/AgencyTitle".
            if (file.ClientFileType == Core.Domain.TravelScreen.ClientFileType.Business)
            {
                titleString.Append($"/{file.BusinessTitle}");
            }
            else if (file.ClientFileType == Core.Domain.TravelScreen.ClientFileType.Personal)
            {
                titleString.Append($"/{file.BusinessTitle}-{file.PersonalTitle}");
            }

            if (!string.IsNullOrWhiteSpace(datesString))
            {
                // Right-aligns the dates in a 43-character field. With PREF-P the 19-character
                // text gets 24 leading spaces, and with no preference the 7-character date gets
                // 36. Longer text is not truncated.
                titleString.Append($"{datesString,43}");
            }

            return titleString.ToString();
        }

        private static string StringifyLine(ClientFileLine line)
        {
            var lineNumber = line.Number < 10 ? $"  {line.Number}" : line.Number.ToString();
            string moveIndicator = line.MoveIndicator;
            string secondaryIndicator = line.SecondaryIndicator;
            string lineText = line.Text;

            string returnValue = $"  {lineNumber}{moveIndicator}{secondaryIndicator}";
            if (!string.IsNullOrWhiteSpace(lineText))
            {
                returnValue += $"/{lineText}";
            }

            return returnValue;
        }
    }
}
