/*
 * Turns a client-file response into a list of up to three domain client files: agency, business
 * and personal, in that order. Each section present in the response goes through its own builder.
 * The builders differ only in which titles they copy and which preferences and file type they
 * stamp on the result. All three share the same PCC ownership test and the same line conversion.
 * That conversion maps the move-indicator enum to a single letter and swaps '@' in line text for
 * the factory's PillowCharacter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Core.Domain.ClientFile;
using Fenvato.Core.Domain.TravelScreen;
using Fenvato.Core.Interfaces;
using Fenvato.SmartpointClient.Factories.Interfaces;
using Fenvato.TravelData;
using ClientFile = Fenvato.Core.Domain.ClientFile.ClientFile;
using ClientFileLine = Fenvato.Core.Domain.ClientFile.ClientFileLine;
using ClientFileType = Fenvato.Core.Domain.TravelScreen.ClientFileType;

namespace Fenvato.SmartpointClient.Parsers
{
    public class ClientFileParser
    {
        /// <summary>
        /// Only used for its PillowCharacter, which replaces every '@' in client-file line text.
        /// </summary>
        private readonly IDesktopFactory desktopFactory;

        public ClientFileParser(IDesktopFactory desktopFactory)
        {
            this.desktopFactory = desktopFactory;
        }

        /// <summary>
        /// Both PCC codes are passed unchanged to every builder, so every returned file carries
        /// associatedPccCode as its PccCode. currentPccCode must be non-null because Equals is
        /// called on it for each present section.
        /// </summary>
        public List<IClientFile> ParseClientFiles(string currentPccCode, string associatedPccCode, ClientFileResponse clientFileResponse)
        {
            var result = new List<IClientFile>();

            // A missing response yields an empty list, not null, so callers can always enumerate
            // the result.
            if (clientFileResponse == null) return result;

            // Sections are tried in the order agency, business, personal. An absent section is
            // simply skipped, so the list holds between zero and three entries in that order.
            var agencyClientFile = ParseAgencyClientFile(currentPccCode, associatedPccCode, clientFileResponse?.AgencyFile);
            if (agencyClientFile != null) result.Add(agencyClientFile);

            var businessClientFile = ParseBusinessClientFile(currentPccCode, associatedPccCode, clientFileResponse?.BusinessFile);
            if (businessClientFile != null) result.Add(businessClientFile);

            var personalClientFile = ParsePersonalClientFile(currentPccCode, associatedPccCode, clientFileResponse?.PersonalFile);
            if (personalClientFile != null) result.Add(personalClientFile);

            return result;
        }

        /// <summary>
        /// The personal file is the only one that copies all three titles. It is marked with Client
        /// preferences and the Personal file type.
        /// </summary>
        private ClientFile ParsePersonalClientFile(string currentPccCode, string associatedPccCode, TravelData.ClientFile clientFile)
        {
            if (clientFile == null) return null;

            // IsBelongToCurrentPcc uses a case-insensitive current-culture comparison, so "abc1"
            // and "ABC1" count as the same PCC.
            return new ClientFile
                   {
                       AgencyTitle = clientFile.AgencyTitle,
                       BusinessTitle = clientFile.BusinessTitle,
                       PersonalTitle = clientFile.PersonalTitle,
                       CreationDate = clientFile.CreationDate,
                       PccCode = associatedPccCode,
                       IsBelongToCurrentPcc = currentPccCode.Equals(associatedPccCode, StringComparison.CurrentCultureIgnoreCase),
                       TravelScreenPreferences = Fenvato.Core.Domain.TravelScreenPreferencesType.Client,
                       ClientFileType = ClientFileType.Personal,
                       Lines = ParseClientFileLines(clientFile.Lines)
                   };
        }

        /// <summary>
        /// A business file copies only the agency and business titles and leaves PersonalTitle at
        /// its default. It is tagged with Business preferences and type.
        /// </summary>
        private ClientFile ParseBusinessClientFile(string currentPccCode, string associatedPccCode, TravelData.ClientFile clientFile)
        {
            if (clientFile == null) return null;

            return new ClientFile
            {
                AgencyTitle = clientFile.AgencyTitle,
                BusinessTitle = clientFile.BusinessTitle,
                CreationDate = clientFile.CreationDate,
                PccCode = associatedPccCode,
                IsBelongToCurrentPcc = currentPccCode.Equals(associatedPccCode, StringComparison.CurrentCultureIgnoreCase),
                TravelScreenPreferences = Fenvato.Core.Domain.TravelScreenPreferencesType.Business,
                ClientFileType = ClientFileType.Business,
                Lines = ParseClientFileLines(clientFile.Lines)
            };
        }

        /// <summary>
        /// An agency file copies only AgencyTitle. Its travel-screen preferences are set to None
        /// rather than to an agency value.
        /// </summary>
        private ClientFile ParseAgencyClientFile(string currentPccCode, string associatedPccCode, TravelData.ClientFile clientFile)
        {
            if (clientFile == null) return null;

            return new ClientFile
            {
                AgencyTitle = clientFile.AgencyTitle,
                CreationDate = clientFile.CreationDate,
                PccCode = associatedPccCode,
                IsBelongToCurrentPcc = currentPccCode.Equals(associatedPccCode, StringComparison.CurrentCultureIgnoreCase),
                TravelScreenPreferences = Fenvato.Core.Domain.TravelScreenPreferencesType.None,
                ClientFileType = ClientFileType.Agency,
                Lines = ParseClientFileLines(clientFile.Lines)
            };
        }

        /// <summary>
        /// lines must be non-null because Select throws on a null source. Line numbers are copied
        /// unchanged and line order is preserved.
        /// </summary>
        private List<ClientFileLine> ParseClientFileLines(IEnumerable<TravelData.ClientFileLine> lines)
        {
            return lines.Select(originalLine =>
                                {
                                    // Converts the move-indicator enum into the one-letter code
                                    // stored on the domain line. For example, MoveUp gives "Y" and
                                    // None gives "R".
                                    string GetMoveIncatator(ClientFileMoveIndicator val)
                                    {
                                        switch (val)
                                        {
                                            case ClientFileMoveIndicator.MoveUp:
                                                return "Y";
                                            case ClientFileMoveIndicator.MoveDown:
                                                return "N";
                                            case ClientFileMoveIndicator.Mark:
                                                return "O";
                                            case ClientFileMoveIndicator.Block:
                                                return "B";
                                            case ClientFileMoveIndicator.None:
                                                return "R";
                                            // Any enum value outside the five listed cases becomes
                                            // an empty string instead of throwing.
                                            default:
                                                return string.Empty;
                                        }
                                    }

                                    // Null secondary indicators and null text both become empty
                                    // strings, so consumers never see null in these fields. For
                                    // example, the text "A@B" becomes "A" + PillowCharacter + "B".
                                    return new ClientFileLine
                                           {
                                               MoveIndicator = GetMoveIncatator(originalLine.MoveIndicator),
                                               Number = originalLine.LineNumber,
                                               SecondaryIndicator = originalLine.SecondaryIndicator ?? string.Empty,
                                               Text = originalLine.Text?.Replace("@", desktopFactory.PillowCharacter) ?? string.Empty
                                           };
                                })
                        .ToList();
        }
    }
}
