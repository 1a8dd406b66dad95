/*
 * Deletes the personal and corporate remarks tied to removed filed fare quotes by sending host
 * commands whose syntax depends on whether the current connection is Apollo. DeleteRelatedRemarks
 * sets the separator field, gathers one delete format per fare and remark kind, then calls
 * DeleteRemarks once per kind. DeleteRemarks reads that field, so it is only valid after
 * DeleteRelatedRemarks has set it. When either command succeeds, a popup is shown and the booking
 * file is retrieved again.
 */
using System;
using System.Collections.Generic;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Helpers.UI;
using static Fenvato.Smartpoint.Enterprise.Helpers.CustomEntriesHelper;
using Fenvato.Smartpoint.Plugins.AutoBenchmarking.Helper;
using Fenvato.Smartpoint.Plugins.AutoBenchmarking.Interfaces;
using Fenvato.Smartpoint.Plugins.AutoBenchmarking.Properties;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.AutoBenchmarking
{
    public class RemarksManager : IRemarksManager
    {
        #region Private Properties
        
        private IBookingFileService bookingFileService;
        private string deleteRemarksSeparatorCharacter;
        private ISmartpointCoreService smartpointCoreService;
        private ITerminalPopupAlertService terminalPopupAlertService;

        #endregion

        #region Private Methods

        /// <summary>
        /// Trims one trailing separator, wraps the list in the prefix and suffix for the remark
        /// type, and sends it. Example with separator ".": "3.5." becomes "3.5", then "DI.3.5@" for
        /// a normal personal remark. Returns true only when a command was sent and the reply was
        /// one line or began with "*".
        /// </summary>
        private bool DeleteRemarks(string format, CustomEntriesHelper.RemarkType remarkType)
        {
            var result = false;
            if (format.EndsWith(deleteRemarksSeparatorCharacter))
            {
                format = format.Substring(0, format.Length - 1);
            }

            // An empty list is left unwrapped, so the check below skips sending and the method
            // returns false.
            if (format.Length > 0 && format.Length > 0)
            {
                switch (remarkType)
                {
                    case CustomEntriesHelper.RemarkType.NormalPersonalRemark:
                        format = $"DI.{format}@";
                        break;
                    case CustomEntriesHelper.RemarkType.NormalCorporateRemark:
                        format = $"NP.{format}@";
                        break;
                    case CustomEntriesHelper.RemarkType.ApolloPersonalRemark:
                        format = $"C:{format}T-";
                        break;
                    case CustomEntriesHelper.RemarkType.ApolloCorporateRemark:
                        format = $"C:{format}¤:5";
                        break;
                }
            }

            if (!string.IsNullOrEmpty(format))
            {
                var CommandResult = CommandHelper.Instance.SendCommand(format, true, false);
                // A multi-line reply not starting with "*" is echoed into the current terminal
                // window and counts as a failure.
                if (CommandResult.Count > 1 && !CommandResult[0].Trim().StartsWith("*"))
                {
                    smartpointCoreService.SendCommandInCurrentTE(string.Join(Environment.NewLine, CommandResult), true);
                }
                else
                {
                    result = true;
                }
            }

            return result;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The container supplies these services; Plugin registers this class as a single shared
        /// instance.
        /// </summary>
        public RemarksManager( ISmartpointCoreService smartpointCoreService, IBookingFileService bookingFileService, ITerminalPopupAlertService terminalPopupAlertService )
        {
            this.smartpointCoreService = smartpointCoreService;
            this.bookingFileService = bookingFileService;
            this.terminalPopupAlertService = terminalPopupAlertService;
        }
        #endregion

        #region Public Methods

        public void DeleteRelatedRemarks(BookingFile currentBf, List<AirFiledFareQuote> removedFiledFares)
        {
            // Set first because DeleteRemarks strips this one-character separator from the end of
            // each list.
            deleteRemarksSeparatorCharacter = GeneralHelper.IsApolloCurrentConnection ? "*" : ".";
            var DeleteSuccessful = false;
            var PersonalFormat = string.Empty;
            var CorporateFormat = string.Empty;

            var CustomEntriesHelper = new CustomEntriesHelper();
            foreach (var airFiledFareQuote in removedFiledFares)
            {
                var PersonalFareFormat = string.Empty;
                var CorporateFareFormat = string.Empty;
                PersonalFareFormat = CustomEntriesHelper.GetDeleteRemarkFormat(airFiledFareQuote, currentBf, CustomEntriesHelper.RemarkType.NormalPersonalRemark) + deleteRemarksSeparatorCharacter;
                // GetDeleteRemarkFormat gave no format for this fare, so the lone separator is
                // dropped. Example: fares yielding "3" and "" build "3." rather than "3..".
                if (PersonalFareFormat.Equals(deleteRemarksSeparatorCharacter))
                {
                    PersonalFareFormat = string.Empty;
                }

                CorporateFareFormat = CustomEntriesHelper.GetDeleteRemarkFormat(airFiledFareQuote, currentBf, CustomEntriesHelper.RemarkType.NormalCorporateRemark) + deleteRemarksSeparatorCharacter;
                if (CorporateFareFormat.Equals(deleteRemarksSeparatorCharacter))
                {
                    CorporateFareFormat = string.Empty;
                }

                PersonalFormat += PersonalFareFormat;
                CorporateFormat += CorporateFareFormat;
            }

            if (!GeneralHelper.IsApolloCurrentConnection)
            {
                DeleteSuccessful = DeleteRemarks(PersonalFormat, CustomEntriesHelper.RemarkType.NormalPersonalRemark);
                // DeleteRemarks is called before the OR so the corporate deletion always runs, and
                // the result is true if either kind succeeded.
                DeleteSuccessful = DeleteRemarks(CorporateFormat, CustomEntriesHelper.RemarkType.NormalCorporateRemark) || DeleteSuccessful;
            }
            else
            {
                DeleteSuccessful = DeleteRemarks(PersonalFormat, CustomEntriesHelper.RemarkType.ApolloPersonalRemark);
                DeleteSuccessful = DeleteRemarks(CorporateFormat, CustomEntriesHelper.RemarkType.ApolloCorporateRemark) || DeleteSuccessful;
            }

            // The popup and booking-file refresh happen only after at least one successful
            // deletion.
            if (DeleteSuccessful)
            {
                var uiHelper = UIHelper.Instance.CurrentTEControl;
                terminalPopupAlertService.ShowPopup("Auto-Benchmarking", Properties.Resources.Associated_Remarks_Removed.ToUpper(), 2);
                bookingFileService.RetrieveCurrentBookingFile();
            }
        }

        #endregion
    }
}
