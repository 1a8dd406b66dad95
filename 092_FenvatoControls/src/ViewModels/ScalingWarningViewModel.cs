/*
 * Decides whether to show a warning that the display's resolution and scaling are outside
 * supported combinations, and lets the user hide it for good or open the display settings.
 * CheckScaling sets IsVisible from ShouldShowWarning. That method first copies the suppression
 * flag from the initial state into the current state, then measures the screen of the attached
 * view and tests the size and scale limits. Close writes the DontShoiwAgain choice into the
 * current state and hides the warning. Errors while measuring or launching settings are logged and
 * swallowed rather than thrown.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;
using Caliburn.Micro;
using Fenvato.Controls.Services.ScreenParameters;
using Fenvato.Core.Domain;
using Fenvato.Core.Services;
using Fenvato.Core.Services.Interfaces;

namespace Fenvato.Controls.ViewModels {
  public class ScalingWarningViewModel : Screen{
    public ScalingWarningViewModel(IScreenParametersService screenParametersService,
      ILoggingService loggingService, IHotelRetailStateService appStateService) {
      this.screenParametersService = screenParametersService;
      this.loggingService = loggingService;
      this.appStateService = appStateService;
    }

    public bool IsVisible {
      get { return isVisible; }
      set {
        if (Equals(isVisible, value))
          return;
        isVisible = value;
        NotifyOfPropertyChange(() => IsVisible);
      }
    }

    public bool DontShoiwAgain {
      get { return dontShoiwAgain; }
      set {
        if (Equals(dontShoiwAgain, value))
          return;
        dontShoiwAgain = value;
        NotifyOfPropertyChange(() => DontShoiwAgain);
      }
    }

    private readonly IScreenParametersService screenParametersService;
    private readonly ILoggingService loggingService;
    private readonly IHotelRetailStateService appStateService;
    private bool isVisible;
    private bool dontShoiwAgain;

    public void Close() {
      loggingService.LogInfo();
      // This goes into the current state only, so whether the choice lasts depends on that state
      // being saved.
      appStateService.CurrentState.SupressResolutionWarningPopup = DontShoiwAgain;
      IsVisible = false;
    }

    public void OpenDisplaySettings() {
      loggingService.LogInfo();
      try {
        // Launches the Control Panel display applet. A failure to start it is only logged.
        Process.Start("control", @"desk.cpl");
      } catch (Exception ex) {
        loggingService.LogError(ex);
      }
    }

    public void CheckScaling() {
      loggingService.LogInfo();
      IsVisible = ShouldShowWarning();
    }

    private bool ShouldShowWarning() {
      loggingService.LogInfo();
      var supress = appStateService.InitialState.SupressResolutionWarningPopup;
      // The initial flag is carried into the current state so it survives even if Close is never
      // called. A later Close overwrites it with the checkbox value.
      appStateService.CurrentState.SupressResolutionWarningPopup = supress;
      
      if (supress) {
        return false;
      }
      try {
        // If the view is not a Visual, null is passed. Any exception from measuring is treated as
        // no warning.
        var screenParameters = screenParametersService.GetScreenParameters(GetView() as Visual);
        return !ScalingFactorInRange(screenParameters);
      } catch (Exception ex) {
        loggingService.LogError(ex);
        return false;
      }
    }

    private bool ScalingFactorInRange(ScreenParameters screenParameters) {
      loggingService.LogInfo();
      // The tolerance keeps a measured scale of, say, 1.2500001 from counting as above 1.25.
      var tolerance = 0.001;
      var w = screenParameters.Width;
      var h = screenParameters.Height;
      var s = screenParameters.Scale;

      // The checks run from smallest to largest screen. Below 1024 x 768 always warns; 1024 x 768
      // up to 1280 x 900 allows scale 1.0; up to 1600 x 1050 allows 1.25; anything larger allows
      // 1.5.
      if (w < 1024 || h < 768) {
        loggingService.LogInfo("w < 1024 || h < 768. return false");
        return false;
      }

      // Example: 1366 x 768 at scale 1.25 has height under 900 and scale above 1.001, so it
      // returns false and the warning shows.
      if (w < 1280 || h < 900) {
        if (s > 1.0 + tolerance) {
          loggingService.LogInfo("(w < 1280 || h < 900) && s > 1.0 + tolerance. return false.");
          return false;
        }
      }
      // Smaller screens also pass through here, but any that exceed 1.0 were already rejected
      // above.
      if (w < 1600 || h < 1050) {
        if (s > 1.25 + tolerance) {
          loggingService.LogInfo("(w < 1600 || h < 1050) && s > 1.25 + tolerance. return false.");
          return false;
        }
      }
      // Example: 1920 x 1080 passes at 1.5 but fails at 1.75.
      if (w >= 1600 && h >= 1050 && s > 1.5 + tolerance) {
        loggingService.LogInfo("(w >= 1600 && h >= 1050 && s > 1.5 + tolerance. return false.");
        return false;
      }
      loggingService.LogInfo("return true");
      return true;
    }

  }
}
