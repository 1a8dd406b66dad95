/*
 * Opens the help document window when a HelpDocumentOpenEvent arrives through the event
 * aggregator, then asks the view to navigate to the help link from the general application
 * settings. The view model does no navigation, refreshing or closing itself: its public methods
 * and the CloseShellEvent handler only raise events that a view has to subscribe to. The window's
 * size is taken from the shell window when one is found, and the window state is saved through the
 * state service when OnWindowClose is called.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using Fenvato.Core.Domain;
using Fenvato.Core.Services;
using Fenvato.Core.Services.Interfaces;
using Fenvato.Core.Settings.Interfaces;
using Fenvato.Controls.Events.Args;
using Fenvato.Controls.Events.ViewModelEvents;
using ShellStateEvents = Fenvato.Controls.Events.ViewModelEvents.ShellStateEvents;
using Application = System.Windows.Application;

namespace Fenvato.Controls.ViewModels
{
	public class HelpDocumentViewModel :
		IHandle<HelpDocumentOpenEvent>,
		IHandle<ShellStateEvents.CloseShellEvent>,
		INotifyPropertyChanged
	{
		private readonly IEventAggregator eventAggregator;
		private readonly IWindowManager windowManager;
		private readonly ILoggingService loggingService;
		private readonly IHotelRetailStateService hotelRetailStateService;
		private readonly ISettingsManager settingsManager;

		public event EventHandler<NavigationRequestedEventArgs> NavigationRequested;
		public event EventHandler RefreshPageRequested;
		public event EventHandler NavigationForwardRequested;
		public event EventHandler NavigationBackwardRequested;
		public event EventHandler CloseWindow;
		public event PropertyChangedEventHandler PropertyChanged;

		public HelpDocumentViewModel(
			IEventAggregator eventAggregator,
			IWindowManager windowManager,
			ILoggingService loggingService,
			IHotelRetailStateService hotelRetailStateService,
			ISettingsManager settingsManager)
		{
			this.eventAggregator = eventAggregator;
			this.windowManager = windowManager;
			this.loggingService = loggingService;
			this.hotelRetailStateService = hotelRetailStateService;
			this.settingsManager = settingsManager;

			// Subscribing in the constructor means both handlers can run as soon as the instance
			// is built.
			this.eventAggregator.Subscribe(this);
		}
		/// <summary>
		/// Both state properties index WindowStates by the "HelpDocWindowState" key, so reading
		/// either one throws if that key is absent.
		/// </summary>
		public HotelRetailWindowState InitialState => this.hotelRetailStateService.InitialState.WindowStates["HelpDocWindowState"];

		public HotelRetailWindowState CurrentState => this.hotelRetailStateService.CurrentState.WindowStates["HelpDocWindowState"];

		#region Handle

		public void Handle(HelpDocumentOpenEvent msg)
		{
			this.loggingService.LogInfo("HelpDocumentOpenEvent");

			var settings = SetupSettings();
			// The window manager shows the dialog without blocking and gives true once it is shown,
			// so navigation to the help link is raised while the window is open.
			var result = this.windowManager.ShowDialog(this, null, settings);

			// A null or false dialog result raises no navigation.
			if (result.HasValue && result.Value)
			{
				// The Uri constructor throws if the configured link is null or is not a valid
				// absolute URI.
				var link = new Uri(this.settingsManager.GeneralApplicationSettings.HelpDocumentLink);
				this.NavigationRequested?.Invoke(this, new NavigationRequestedEventArgs(link));
			}
		}

		public void Handle(ShellStateEvents.CloseShellEvent message)
		{
			this.loggingService.LogInfo("CloseShellEvent");
			// If no view has subscribed, this does nothing and the window stays open.
			this.CloseWindow?.Invoke(this, EventArgs.Empty);
		}

		#endregion

		#region Public methods

		public void RefreshPage()
		{
			this.RefreshPageRequested?.Invoke(this, EventArgs.Empty);
		}

		public void GoForward()
		{
			this.NavigationForwardRequested?.Invoke(this, EventArgs.Empty);
		}

		public void GoBack()
		{
			this.NavigationBackwardRequested?.Invoke(this, EventArgs.Empty);
		}

		public void OnWindowClose()
		{
			// State is persisted only when the view calls this method.
			this.hotelRetailStateService.SaveHelpDocumentCurrentState();
		}

		public virtual void OnPropertyChanged(string propertyName)
		{
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion

		#region Private methods

		private System.Collections.Generic.Dictionary<string, object> SetupSettings()
		{
			var settings = new System.Collections.Generic.Dictionary<string, object>
			{
				{"ResizeMode", System.Windows.ResizeMode.CanResizeWithGrip},
				{"SizeToContent", SizeToContent.Manual},
				{"WindowState", WindowState.Normal},
				{"WindowStartupLocation", WindowStartupLocation.CenterScreen},
				{"MinWidth", 800},
				{"MinHeight", 400},
				{"Title", "Help Documentation"}
			};

			// With no current Application, or no open window whose content is a ShellView,
			// shellView is null and no Width or Height keys are added.
			var shellView = Application.Current?.Windows?.OfType<Window>()
				.FirstOrDefault(x => x.Content is Fenvato.Controls.Views.ShellView);
			if (shellView != null)
			{
				// The size is three quarters of the shell's size, rounded. For example, a 1600 by
				// 900 shell gives a 1200 by 675 window, stored as doubles.
				settings["Width"] = Math.Round(shellView.Width * 0.75);
				settings["Height"] = Math.Round(shellView.Height * 0.75);
			}

			return settings;
		}

		#endregion
	}
}
