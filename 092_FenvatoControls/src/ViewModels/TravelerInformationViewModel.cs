/*
 * Backs the traveler information window. It opens either through Open with a terminal command or
 * through a window-open event, and closes itself on booking-close, hotel events and unsupported
 * terminal commands, all received through the Caliburn.Micro event aggregator. Opening goes
 * through SetActiveCommand, which loads PNR details and, for client-file commands, the client file
 * list and a matching file. From these it builds TravelerInfo, picks the ActiveCommand and builds
 * the passenger header. The isClosedFromOtherWindow flag must be set before Close runs, because
 * Close reports its inverse in the close event and then resets it. The "send to" context menu is
 * enabled only while a booking form is open and text is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Caliburn.Micro;
using Fenvato.Controls.Events;
using Fenvato.Controls.Extensions;
using Fenvato.Controls.Factories;
using Fenvato.Controls.Models;
using Fenvato.Controls.Models.Terminal.AbstractCommands;
using Fenvato.Controls.Models.Terminal.Commands1GV;
using Fenvato.Controls.Services.CommandHandling.Common;
using Fenvato.Core.Domain.Pnr;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Services;
using Fenvato.DataServices.NewSearchBookService.Book;
using Fenvato.Core.Exceptions;
using Fenvato.Core.Helpers;
using Fenvato.Tracking.Interfaces;
using static Fenvato.Tracking.Telemetry;

namespace Fenvato.Controls.ViewModels
{
	public class TravelerInformationViewModel : PropertyChangedBase,
		IHandle<TerminalCommandEnteredEvent>,
		IHandle<TravelerInformationWindowOpenEvent>,
		IHandle<BookingWindowOpenEvent>,
		IHandle<BookingWindowCloseEvent>,
		IHandle<HotelUnselectedEvent>,
		IHandle<HotelsSearchByLocationRequestedEvent>,
		IHandle<HotelSelectedEvent>
	{
		private readonly IBookingService bookingService;
		private readonly IEventAggregator eventAggregator;
		private readonly ITravelerInfoCommandsFactory travelerInfoCommandsFactory;
		private readonly ILoggingService loggingService;

		public TravelerInformationViewModel(IBookingService bookingService, IEventAggregator eventAggregator, ITravelerInfoCommandsFactory travelerInfoCommandsFactory, ILoggingService loggingService)
		{
			this.eventAggregator = eventAggregator;
			this.travelerInfoCommandsFactory = travelerInfoCommandsFactory;
            this.loggingService = loggingService;
            this.bookingService = bookingService;
            // Subscribing registers every IHandle implementation of this class. It runs after all
            // fields are assigned, so handlers never see missing dependencies.
            this.eventAggregator.Subscribe(this);
		}

		/// <summary>
		/// Fetched from the factory on every access, not cached.
		/// </summary>
		public Dictionary<Type, TravelerInfoCommand> CommandsSet => travelerInfoCommandsFactory.GetCommandsSet();

		#region Properties

		private TravelerInfoDisplayModel travelerInfo;

		public TravelerInfoDisplayModel TravelerInfo
		{
			get => travelerInfo;
			set
			{
				// Reference comparison, so assigning the same instance raises no change
				// notification.
				if (travelerInfo == value)
				{
					return;
				}

				travelerInfo = value;
				NotifyOfPropertyChange(nameof(TravelerInfo));
			}
		}

		private ITerminalCommand activeCommand;

		public ITerminalCommand ActiveCommand
		{
			get => activeCommand;
			set
			{
				if (activeCommand == value)
				{
					return;
				}

				activeCommand = value;
				NotifyOfPropertyChange(nameof(ActiveCommand));
			}
		}

		private bool isSendToMenuItemEnabled;

		public bool IsSendToMenuItemEnabled
		{
			get => isSendToMenuItemEnabled;
			set
			{
				if (Equals(isSendToMenuItemEnabled, value))
				{
					return;
				}

				isSendToMenuItemEnabled = value;
				NotifyOfPropertyChange(nameof(IsSendToMenuItemEnabled));
			}
		}

		private bool isVisible;

		public bool IsVisible
		{
			get => isVisible;
			set
			{
				if (Equals(isVisible, value))
				{
					return;
				}

				isVisible = value;
				NotifyOfPropertyChange(nameof(IsVisible));
			}
		}

		/// <summary>
		/// Re-fetched from the factory each time it is read.
		/// </summary>
		private ITerminalCommand DefaultActiveCommand => travelerInfoCommandsFactory.GetDefaultActiveCommand();

		/// <summary>
		/// Set and cleared only by the booking window open and close events. It gates the "send to"
		/// menu item.
		/// </summary>
		private bool isBookingFormOpened;

		private string passangerNamesHeaderText;

		public string PassangerNamesHeaderText
		{
			get => passangerNamesHeaderText;
			set
			{
				if (string.Equals(passangerNamesHeaderText, value, StringComparison.Ordinal))
				{
					return;
				}

				passangerNamesHeaderText = value;

				NotifyOfPropertyChange(nameof(PassangerNamesHeaderText));
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Re-fetched on each access. It decides which commands SetActiveCommand accepts and which
		/// terminal commands leave the window open.
		/// </summary>
		private List<Type> SupportedCommands => travelerInfoCommandsFactory.GetSuportedCommands();

		/// <summary>
		/// True means the close was caused by another window. Close publishes the inverse, then
		/// clears it.
		/// </summary>
		private bool isClosedFromOtherWindow;

		#endregion

		#region Event Handlers

		public void Handle(TravelerInformationWindowOpenEvent message)
		{
            loggingService.LogInfo("TravelerInformationWindowOpenEvent");
            HandleOpeningEvent(message.ResetActiveCommand);
		}

		public void Handle(BookingWindowOpenEvent message)
		{
		    loggingService.LogInfo("BookingWindowOpenEvent");
            isBookingFormOpened = true;
		}

		public void Handle(BookingWindowCloseEvent message)
		{
            loggingService.LogInfo("BookingWindowCloseEvent");
            isBookingFormOpened = false;
			// Cleared so the close event published by Close reports true.
			isClosedFromOtherWindow = false;
			Close();
		}

		public void Handle(HotelUnselectedEvent message)
		{
            loggingService.LogInfo("HotelUnselectedEvent");
            isClosedFromOtherWindow = true;
			Close();
		}

		public void Handle(HotelsSearchByLocationRequestedEvent message)
		{
            loggingService.LogInfo("HotelsSearchByLocationRequestedEvent");
            isClosedFromOtherWindow = true;
			Close();
		}

		public void Handle(HotelSelectedEvent message)
		{
            loggingService.LogInfo("HotelSelectedEvent");
            // Unlike the other hotel events, a selection closes the window only when it is shown.
            // The other handlers publish a close event even when the window is already hidden.
            if (IsVisible)
			{
				isClosedFromOtherWindow = true;
				Close();
			}
		}

		#endregion

		#region Methods

		public void UpdateContextMenu(object sender, string text)
		{
		    loggingService.LogInfo();
            bool isTextSelected = false;
			if (sender is TextBox senderTextBox)
			{
				isTextSelected = !string.IsNullOrEmpty(senderTextBox.SelectedText);
			}
			// Example: booking form open, text "ABC", and the TextBox has "B" selected gives true.
			// If the sender is not a TextBox, or the form is closed, the result is false.
			IsSendToMenuItemEnabled = isBookingFormOpened && !string.IsNullOrEmpty(text) && isTextSelected;
		}

		public void SendTextTo(object sender)
		{
            loggingService.LogInfo();
            var senderMenuItem = sender as MenuItem;

			// The menu item's Tag must carry an Enums.TravelerInfoCommand value. Items without a
			// Tag are ignored.
			if (senderMenuItem?.Tag == null)
			{
				return;
			}

			var senderMenu = senderMenuItem.TryFindParent<ContextMenu>();
			if (senderMenu?.PlacementTarget != null)
			{
				// The placement target is expected to be a TextBox; the direct cast throws for any
				// other element type.
				var selectedText = ((TextBox) senderMenu.PlacementTarget)?.SelectedText;
				var senderMenuItemTag = (Enums.TravelerInfoCommand) senderMenuItem.Tag;
                loggingService.LogInfo("TravelerInfoCopyEvent");
                eventAggregator.PublishOnUIThread(new TravelerInfoCopyEvent(senderMenuItemTag, selectedText));
			}
		}

		public void CommandPerformed(object sender)
		{
		    loggingService.LogInfo();
            // The toggle button's Tag holds the command Type. Other senders, or a missing or
            // non-Type Tag, leave the state unchanged.
            Type commandType = (sender as ToggleButton)?.Tag as Type;

			if (commandType == null)
			{
				return;
			}

			var command = travelerInfoCommandsFactory.GetTravelerInfoCommandByType(commandType);
			// Requires TravelerInfo to have been built by SetActiveCommand. For 1P data the custom
			// text is recomputed with the new command's text through the delegate set there.
			if (TravelerInfo.IsOnePData)
			{
				TravelerInfo.PassengerCustomInfoString = TravelerInfo.GetCustomInfoString(command.CommandText);
			}

			// Client files are reloaded from the booking service so the display reflects current
			// data before switching.
			if (command is IGetClientFileInfoCommand getClientFileInfoCommand)
			{
				var clientFiles = bookingService.GetClientFiles();

				TravelerInfoDisplayFactory.UpdateClientFilesInfo(TravelerInfo, clientFiles);
			}


			ActiveCommand = command;
		}

		public void Close()
		{
		    loggingService.LogInfo();
            IsVisible = false;
            loggingService.LogInfo("TravelerInformationWindowCloseEvent");
            // A user close or a booking-window close publishes true; the hotel handlers publish
            // false. The flag is then reset, so the next close defaults to true.
            eventAggregator.PublishOnUIThread(new TravelerInformationWindowCloseEvent(!isClosedFromOtherWindow));
			isClosedFromOtherWindow = false;
		}

		public void Handle(TerminalCommandEnteredEvent message)
		{
		    loggingService.LogInfo("TerminalCommandEnteredEvent");
            if (message.Command == null)
			{
				return;
			}

			// The window stays open only for supported traveler-info commands, booking commands
			// and CommandSp01Inside. Any other command closes it.
			if (!SupportedCommands.Contains(message.Command.GetType()) && !(message.Command is IBookingTerminalCommand) && !(message.Command is CommandSp01Inside))
			{
				Close();
			}
		}

		public void Open(ITerminalCommand command)
		{
		    loggingService.LogInfo($"Command: {command.Command}");

            using (Tracker.StartOperation<IRequestTelemetryData>("Traveler informantion window opening"))
            {
                // Shown only when SetActiveCommand succeeds. An unsupported command type throws
                // ArgumentException out of this method.
                if (SetActiveCommand(command))
                {
                    Show();
                }
            }
        }

		public void DeselectTextOnMouseDown(object sender)
		{
		    loggingService.LogInfo();
            (sender as TextBox)?.Select(0, 0);
        }

		/// <summary>
		/// Returns false when the user is signed off, when a required profile association is not
		/// found, or when the file type maps to no command; TravelerInfo and ActiveCommand are then
		/// left unchanged. When pnr is null it is fetched here.
		/// </summary>
		private bool SetActiveCommand(ITerminalCommand command, IPnrDetails pnr = null)
		{
		    loggingService.LogInfo($"Command: {command.Command}");

            if (SupportedCommands.Contains(command.GetType()))
			{
				List<IClientFile> clientFiles = null;
				ITerminalCommand activeCommand = command;
				ClientFileDisplayModel targetClientFile = null;
				try
				{
					if (pnr == null)
					{
						// A SignedOffException from this fetch or from loading client files is
						// reported as a terminal error and yields false.
						pnr = bookingService.GetPnrDetailsUnhandledExceptions();
					}

					if (command is IGetClientFileInfoCommand getClientFileInfoCommand)
					{
						clientFiles = bookingService.GetClientFiles();
						targetClientFile = GetTargetClientFile(getClientFileInfoCommand, pnr, clientFiles);
						// With no association required, a missing target file is allowed and the
						// command proceeds.
						if (getClientFileInfoCommand.CheckAssociationRequired && targetClientFile == null)
						{
							return false;
						}

						// A client-file command is replaced by the show command of the same file
						// type, forced to show the target file.
						activeCommand = GetClientFileCommand(getClientFileInfoCommand);
					}
				}
				catch (SignedOffException err)
				{
					Tracker.TrackError(err, nameof(TravelerInformationViewModel));
					loggingService.LogError(err);
                    loggingService.LogInfo("TerminalErrorMessageEvent");
                    eventAggregator.PublishOnUIThread(new TerminalErrorMessageEvent(err.Message));
					return false;
				}

				// Null here means the command's FileType was not Personal, Business or Agency.
				if (activeCommand == null)
				{
					return false;
				}

				TravelerInfo = TravelerInfoDisplayFactory.GetTravelerInfoDisplayModel(pnr, clientFiles);
				TravelerInfo.TargetClientFile = targetClientFile;

				if (TravelerInfo.IsOnePData)
				{
					// The delegate captures this pnr. A failing custom command is reported as a
					// terminal error and yields null instead of throwing into CommandPerformed.
					TravelerInfo.GetCustomInfoString = (cmd) =>
					{
						try
						{
							return pnr.GetPnrDetailsByCustomCommand(cmd);
						}
						catch (Exception err)
						{
							Tracker.TrackError(err, nameof(TravelerInformationViewModel));
							loggingService.LogError(err);
                            loggingService.LogInfo("TerminalErrorMessageEvent");
                            eventAggregator.PublishOnUIThread(new TerminalErrorMessageEvent(err.Message));
							return null;
						}
					};
					// Uses the requested command's text, not that of the replacement client-file
					// command.
					TravelerInfo.PassengerCustomInfoString = TravelerInfo.GetCustomInfoString(command.CommandText);
				}
				ActiveCommand = activeCommand;

				// Must follow the TravelerInfo assignment, since the header is built from its
				// passengers.
				SetPassangerNamesHeaderText();
			}
			else
			{
				throw new ArgumentException(@"Command is not supported", nameof(command));
			}

			return true;
		}

		private ClientFileDisplayModel GetTargetClientFile(IGetClientFileInfoCommand command, IPnrDetails pnr, List<IClientFile> clientFiles)
		{
		    loggingService.LogInfo($"Command: {command.Command}");

            // Without a PNR, an association check cannot be made. If no association is required,
            // the search below still runs with a null pnr.
            if (pnr == null && command.CheckAssociationRequired)
			{
                loggingService.LogInfo("TerminalErrorMessageEvent");
                eventAggregator.PublishOnUIThread(new TerminalErrorMessageEvent("No PNR active. Profile information may only be displayed for current PNR."));
				return null;
			}

			// The first matching file in the list wins when several match.
			var targetClientFile = clientFiles.FirstOrDefault(file => IsClientFileAssociatedWithPnr(file, command));

			if (targetClientFile == null && command.CheckAssociationRequired)
			{
                loggingService.LogInfo("TerminalErrorMessageEvent");
                eventAggregator.PublishOnUIThread(new TerminalErrorMessageEvent("Invalid profile. Only profiles associated to current PNR may be displayed."));
				return null;
			}

			return TravelerInfoDisplayFactory.GetClientFileDisplayModel(targetClientFile);
		}

		private ITerminalCommand GetClientFileCommand(IGetClientFileInfoCommand command)
		{
		    loggingService.LogInfo($"Command: {command.Command}");

            ITerminalCommand clientFileCommand = null;

			// Any other file type leaves the result null, which SetActiveCommand treats as
			// failure.
			switch (command.FileType)
			{
				case Core.Domain.TravelScreen.ClientFileType.Personal:
					clientFileCommand = new CommandShowPersonalClientFile {ForceShowTargetFile = true};
					break;
				case Core.Domain.TravelScreen.ClientFileType.Business:
					clientFileCommand = new CommandShowBusinessClientFile {ForceShowTargetFile = true};
					break;
				case Core.Domain.TravelScreen.ClientFileType.Agency:
					clientFileCommand = new CommandShowAgencyClientFile { ForceShowTargetFile = true };
					break;
			}

			return clientFileCommand;
		}

		private void HandleOpeningEvent(bool resetActiveCommand)
		{
		    loggingService.LogInfo();
            using (Tracker.StartOperation<IRequestTelemetryData>("Traveler information window opening"))
            {
                IPnrDetails pnr = null;
                try
                {
                    pnr = bookingService.GetPnrDetailsUnhandledExceptions();
                }
                catch (SignedOffException err)
                {
                    Tracker.TrackError(err, nameof(TravelerInformationViewModel));
                    loggingService.LogError(err);
                    loggingService.LogInfo("TerminalErrorMessageEvent");
                    eventAggregator.PublishOnUIThread(new TerminalErrorMessageEvent(err.Message));
                    return;
                }

                // An already visible window keeps its current command and data; nothing is
                // refreshed.
                if (IsVisible)
                {
                    return;
                }

                resetActiveCommand = resetActiveCommand || !IsVisible;

                ITerminalCommand command = resetActiveCommand ? DefaultActiveCommand : (ActiveCommand ?? DefaultActiveCommand);

                // The already fetched pnr is passed so it is not loaded twice. Unlike Open, Show
                // runs whatever this returns.
                SetActiveCommand(command, pnr);

                Show();
            }
        }

		private void Show()
		{
		    loggingService.LogInfo();
            IsVisible = true;
		}

		private void SetPassangerNamesHeaderText()
		{
		    loggingService.LogInfo();
            // Each passenger becomes "Last, First", blanks are dropped, and the rest are joined
            // with "; ". Example: Smith/John and Doe/Jane give "Smith, John; Doe, Jane". If
            // Passengers is null, the header becomes null.
            var items = TravelerInfo.Passengers?.Select(FormatPassangerName).Where(x => !string.IsNullOrWhiteSpace(x));
		    PassangerNamesHeaderText = items?.Join("; ").Trim();
		}

		private string FormatPassangerName(PnrPassenger passenger)
		{
		    loggingService.LogInfo($"{passenger.LastName} {passenger.FirstNameAndPrefix}");
            // Trim removes surrounding whitespace left by empty or padded name parts.
            return new List<string> {passenger.LastName, passenger.FirstNameAndPrefix}.Join(", ").Trim();
        }

		private bool IsClientFileAssociatedWithPnr(IClientFile clientFile, IGetClientFileInfoCommand command)
		{
			// The file's own type must equal the requested type, and the checks nest. A Personal
			// match needs matching PCC, business title and personal title; Business needs PCC and
			// business title; Agency needs PCC only.
			switch (command.FileType)
			{
				case Core.Domain.TravelScreen.ClientFileType.Personal:
					return IsPersonalProfileAssociatedWithPnr(clientFile, command) && clientFile.ClientFileType == Core.Domain.TravelScreen.ClientFileType.Personal;
				case Core.Domain.TravelScreen.ClientFileType.Business:
					return IsBusinessProfileAssociatedWithPnr(clientFile, command) && clientFile.ClientFileType == Core.Domain.TravelScreen.ClientFileType.Business;
				case Core.Domain.TravelScreen.ClientFileType.Agency:
					return IsAgencyProfileAssociatedWithPnr(clientFile, command) && clientFile.ClientFileType == Core.Domain.TravelScreen.ClientFileType.Agency;
			}

			return false;
		}

		private bool IsPersonalProfileAssociatedWithPnr(IClientFile clientFile, IGetClientFileInfoCommand command)
		{
			// Title comparison ignores case, so "MR" matches "Mr".
			return IsBusinessProfileAssociatedWithPnr(clientFile, command) && TextHelper.Equals(command.PersonalTitle, clientFile.PersonalTitle, StringComparison.InvariantCultureIgnoreCase);
		}

		private bool IsBusinessProfileAssociatedWithPnr(IClientFile clientFile, IGetClientFileInfoCommand command)
		{
			// Builds on the agency check, so a business match always implies an agency match.
			return IsAgencyProfileAssociatedWithPnr(clientFile, command) && TextHelper.Equals(command.BusinessTitle, clientFile.BusinessTitle, StringComparison.InvariantCultureIgnoreCase);
		}

		private bool IsAgencyProfileAssociatedWithPnr(IClientFile clientFile, IGetClientFileInfoCommand command)
		{
			return IsFileBelongsToAgency(clientFile, command.AgencyPcc);
		}

		private bool IsFileBelongsToAgency(IClientFile clientFile, string agencyPcc)
		{
			// We don't check agency ID here because client files are formed from PNR data 
			// and these PNRs should contain Agency ID in customer address for any client file

			if (string.IsNullOrEmpty(agencyPcc))
			{
				// With no PCC on the command, the file's own flag for the current PCC decides.
				return clientFile.IsBelongToCurrentPcc;
			}

			// PCC codes are compared case-insensitively with the invariant culture.
			return TextHelper.Equals(clientFile.PccCode, agencyPcc, StringComparison.InvariantCultureIgnoreCase);
		}

		#endregion
	}
}
