/*
 * Adapts the terminal SDK's desktop factory, reached through the current terminal control's
 * connection, to IDesktopFactory. Each method logs, then runs its SDK call inside a lock on one
 * shared object, so calls through one instance go one at a time. Every call except
 * SendNativeXmlRequest is also recorded by Tracker as a Smartpoint SDK dependency, and client-file
 * and sell-preference lookups additionally run inside a ProfileSensitiveContext. Booking file and
 * availability results are wrapped in BookingFileWrapper and HotelResponseWrapper, terminal
 * connection changes are re-raised as OnFactoryConnectionChanged, and the SDK's private
 * transaction flag is read through reflection.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Reflection;
using System.Xml.XPath;
using Fenvato.Core.Services;
using Fenvato.Core.Tracking;
using Fenvato.SmartpointClient.Factories.Interfaces;
using Fenvato.SmartpointClient.Helpers;
using Fenvato.SmartpointClient.Models.Wrappers;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Tracking;
using static Fenvato.Tracking.Telemetry;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Search;

namespace Fenvato.SmartpointClient.Factories
{
	public class SmartpointDesktopFactory : IDesktopFactory
	{
		/// <summary>
		/// Looks up the SDK factory's private transaction flag once, first as
		/// "_isTransactionInProgress" and then as "isTransactionInProgress"; the FieldInfo is taken
		/// from the factory's type at construction, so the current connection must already have a
		/// factory here or GetType throws.
		/// </summary>
		public SmartpointDesktopFactory(ILoggingService loggingService)
		{
			transactionInProgressField = DesktopFactory
																				 .GetType()
																				 .GetField("_isTransactionInProgress", BindingFlags.Instance | BindingFlags.NonPublic);

			if (transactionInProgressField == null)
				transactionInProgressField = DesktopFactory
																					 .GetType()
																					 .GetField("isTransactionInProgress", BindingFlags.Instance | BindingFlags.NonPublic);

			this.loggingService = loggingService;

			// Subscribes to the UIHelper singleton so terminal connection changes reach
			// OnFactoryConnectionChanged listeners.
			UIHelper.Instance.OnTerminalConnectionChanged += OnTerminalConnectionChanged;
		}

		/// <summary>
		/// Resolved on every access so calls follow the current terminal connection; if the factory
		/// is not a ElsavanDesktopFactory the value is null and calls fail with a
		/// NullReferenceException.
		/// </summary>
		private static ElsavanDesktopFactory DesktopFactory => ((UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory as ElsavanDesktopFactory))!;

		public event Action<string> OnFactoryConnectionChanged;

		/// <summary>
		/// Reads the flag from whichever factory is current at the moment of access; when neither
		/// field name was found the result is false, and the cast expects the field to hold a bool.
		/// </summary>
		public bool IsTransactionInProgress => (bool)(transactionInProgressField?.GetValue(DesktopFactory) ?? false);


		private readonly ILoggingService loggingService;
		private readonly FieldInfo transactionInProgressField;

		/// <summary>
		/// Shared by every SDK call on this instance through Run.
		/// </summary>
		private readonly object sync = new();

		/// <summary>
		/// Read inside the client-file lambdas, so it reflects the connection in use when the call
		/// actually runs.
		/// </summary>
		private bool GdsIsApollo => UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.Gds == Gds.Apollo;

		public IBookingFile RetrieveCurrentBookingFile()
		{
			this.loggingService.LogInfo();

			return RunWithDependencyTracking(() => BookingFileWrapper
																								.Create(DesktopFactory.RetrieveCurrentBookingFile()), "Get Current Booking File");
		}

		public BookingFileResponse BookHotelSegment(HotelRoom hotelRoom, HotelBookingParameters bookingParams)
		{
			this.loggingService.LogInfo();

			return RunWithDependencyTracking(() => DesktopFactory
																				 .BookHotelSegment(hotelRoom, bookingParams), "Book Hotel Segment");
		}

		public BookingFileResponse BookHotelSegment(HotelRoom hotelRoom, HotelBookingParameters bookingParameters, int segmentPosition, bool isPassive, bool? isApolloMode)
		{
			this.loggingService.LogInfo();

			return RunWithDependencyTracking(() => DesktopFactory
																				 .BookHotelSegment(hotelRoom, bookingParameters, segmentPosition, isPassive, isApolloMode), "Book Hotel Segment");
		}

		public IHotelResponse GetHotelAvailability(HotelSearch hotelSearch)
		{
			this.loggingService.LogInfo();

			return RunWithDependencyTracking(() => new HotelResponseWrapper(DesktopFactory
																																				.GetHotelAvailability(hotelSearch)), "Get Hotel Availability");
		}

		public IHotelResponse GetAdditionalHotelAvailability(HotelSearch hotelSearch, IHotelResponse hotelResponse)
		{
			this.loggingService.LogInfo();

			// The wrapper is converted back inside the lambda, so a null hotelResponse raises
			// NullReferenceException while the lock and tracking are active.
			return RunWithDependencyTracking(() => new HotelResponseWrapper(DesktopFactory
																																				.GetAdditionalHotelAvailability(hotelSearch, hotelResponse.ToHotelResponse())), "Get Additional Hotel Availability");
		}

		public ReadOnlyCollection<Description> GetHotelDescription(string propertyIdentifier, DateTime checkInDate, string keyword)
		{
			this.loggingService.LogInfo();

			// The three trailing SDK arguments are always passed as null.
			return RunWithDependencyTracking(() => DesktopFactory
																				 .GetHotelDescription(propertyIdentifier, checkInDate, keyword, null, null, null), "Get Hotel Description");
		}

		public ReadOnlyCollection<Description> GetHotelDescription(HotelProperty hotelProperty, string keyword)
		{
			this.loggingService.LogInfo();

			return RunWithDependencyTracking(() => DesktopFactory
																				 .GetHotelDescription(hotelProperty, keyword), "Get Hotel Description");
		}

		public HotelProperty GetAdditionalHotelRoomAvailability(HotelSearch hotelSearch, HotelProperty hotelProperty)
		{
			this.loggingService.LogInfo();

			return RunWithDependencyTracking(() => DesktopFactory
																				 .GetAdditionalHotelRoomAvailability(hotelSearch, hotelProperty), "Get Additional Hotel Room Availability");
		}

		public HotelProperty GetHotelRoomAvailability(HotelSearch hotelSearch, HotelProperty hotelProperty)
		{
			this.loggingService.LogInfo();

			return RunWithDependencyTracking(() => DesktopFactory
																				 .GetHotelRoomAvailability(hotelSearch, hotelProperty), "Get Hotel Room Availability");
		}

		public IXPathNavigable SendNativeXmlRequest(IXPathNavigable request)
		{
			this.loggingService.LogInfo();

			// Only method that takes the lock without dependency tracking.
			return Run(() => DesktopFactory
											 .SendNativeXmlRequest(request));
		}

		public ReadOnlyCollection<string> SendTerminalCommand(string terminalEntry)
		{
			this.loggingService.LogInfo();

			return RunWithDependencyTracking(() => DesktopFactory
																				 .SendTerminalCommand(terminalEntry), "Send Terminal Command");
		}

		public ClientFileResponse RetrieveAgencyClientFile(string pcc)
		{
			this.loggingService.LogInfo();

			// Layers nest outward to inward as profile context, dependency tracking, lock;
			// GdsIsApollo is given as the SDK's first argument.
			return RunProfileSensitive(() => RunWithDependencyTracking(() => DesktopFactory
																																			 .RetrieveAgencyClientFile(GdsIsApollo, pcc), "Get Agency Client File"));
		}

		public ClientFileResponse RetrieveBusinessClientFiles(string pcc, string businessTitle, bool includeAgencyFile)
		{
			this.loggingService.LogInfo();

			return RunProfileSensitive(() => RunWithDependencyTracking(() => DesktopFactory
																																			 .RetrieveBusinessClientFiles(GdsIsApollo, pcc, businessTitle, includeAgencyFile), "Get Business Client Files"));
		}

		public ClientFileResponse RetrievePersonalClientFiles(string pcc, string businessTitle, string personalTitle, bool includeOtherFiles)
		{
			this.loggingService.LogInfo();

			return RunProfileSensitive(() => RunWithDependencyTracking(() => DesktopFactory
																																			 .RetrievePersonalClientFiles(GdsIsApollo, pcc, businessTitle, personalTitle, includeOtherFiles), "Get Personal Client Files"));
		}

		/// <summary>
		/// Not declared on IDesktopFactory, so callers reach it only through this concrete type.
		/// </summary>
		public TravelScreenSellPreferences GetTravelScreenHotelSellPreferences(HotelProperty hotelProperty)
		{
			this.loggingService.LogInfo();

			return RunProfileSensitive(() => RunWithDependencyTracking(() =>
																																								 DesktopFactory.GetTravelScreenHotelSellPreferences(hotelProperty), "Get TravelScreen Preferences"));
		}

		public string PillowCharacter => DesktopFactory.PillowCharacter;

		public string ConnectionName => DesktopFactory.ConnectionName;

		/// <summary>
		/// Sends the new connection type's Description, or null when NewConnectionType is null.
		/// </summary>
		private void OnTerminalConnectionChanged(object sender, TerminalConnectionChangedArgs e)
		{
			OnFactoryConnectionChanged?.Invoke(e.NewConnectionType?.Description);
		}

		/// <summary>
		/// The lock is taken inside the delegate handed to Tracker.TrackDependency; the dependency
		/// name is prefixed, for example "Send Terminal Command" becomes "Smartpoint SDK: Send
		/// Terminal Command".
		/// </summary>
		private T RunWithDependencyTracking<T>(Func<T> func,
																					 string dependencyName)
		{
			return Tracker.TrackDependency((TrackingDependencyTypes.SmartpointSdk).ToString(),
																		 $"Smartpoint SDK: {dependencyName}",
																		 () => Run(func));
		}

		/// <summary>
		/// Creates a ProfileSensitiveContext with this factory and the logging service only when
		/// none is current, and the using block disposes it when func returns or throws; if a
		/// context already exists, func runs under it, so nested calls share the outer context
		/// instead of opening another.
		/// </summary>
		private T RunProfileSensitive<T>(Func<T> func)
		{
			T result;
			if (ProfileSensitiveContext.Current == null)
				using (new ProfileSensitiveContext(this, this.loggingService))
				{
					result = func();
				}
			else
				result = func();

			return result;
		}

		/// <summary>
		/// Holds sync for the whole SDK call so concurrent callers on this instance wait; C# lock
		/// is reentrant on the same thread, so a nested Run on that thread does not deadlock.
		/// </summary>
		private T Run<T>(Func<T> func)
		{
			lock (sync)
			{
				return func();
			}
		}
	}
}
