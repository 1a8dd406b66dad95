namespace Fenvato.Smartpoint.Calculator.Helpers
{
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using Fenvato.Smartpoint.Calculator.Interfaces;
    using Fenvato.Smartpoint.Calculator.Models;
    using Fenvato.Smartpoint.Calculator.Properties;
    using Fenvato.Smartpoint.Calculator.View;
    using Fenvato.Smartpoint.Calculator.ViewModel;
    using Fenvato.Smartpoint.Common;
    using Fenvato.Smartpoint.Helpers.Core;
    using Fenvato.Smartpoint.Helpers.UI;
    using Fenvato.Smartpoint.WindowsManager.Default;
    using Fenvato.TravelData;

    /// <summary>
    /// Helper for the Calculator.
    /// </summary>
    public class CalculatorHelper
    {
        /// <summary>
        /// Calculator Helper instance.
        /// </summary>
        private static readonly CalculatorHelper CurrentInstance = new CalculatorHelper();

        /// <summary>
        /// The calculator window.
        /// </summary>
        private ISmartpointWindow calculatorWindow;

        /// <summary>
        /// Refers to the current Calculator view.
        /// </summary>
        private CalculatorView calculatorView;

        /// <summary>
        /// Refers to the current Calculator view model.
        /// </summary>
        private CalculatorViewModelBase calculatorViewModel;

        /// <summary>
        /// Gets the current helper instance.
        /// </summary>
        /// <value>
        /// The calculator helper instance.
        /// </value>
        public static CalculatorHelper Instance
        {
            get
            {
                return CurrentInstance;
            }
        }

        /// <summary>
        /// Shows the Calculator view.
        /// </summary>
        public void ShowWindow()
        {
            // The view and view model are reused if they still exist, so lines added before the
            // window opens are shown when it opens.
            if (null != this.calculatorWindow && null != this.calculatorView)
            {
                this.calculatorWindow.Show();
                return;
            }

            this.calculatorView = this.calculatorView ?? new CalculatorView();
            this.calculatorViewModel = this.calculatorViewModel ?? new CalculatorViewModelBase();

            this.calculatorView.DataContext = this.calculatorViewModel;

            // A new window is created only when no window still hosts the view; the field then
            // refers only to the latest window.
            this.CreatePopUp(this.calculatorView, "Calculator");
        }

        /// <summary>
        /// Closes the Calculator window if it's available.
        /// </summary>
        public void CloseWindow()
        {
            if (null != this.calculatorWindow)
            {
                this.calculatorWindow.Close();
            }
        }

        /// <summary>
        /// Adds a line to the calculator.
        /// </summary>
        /// <param name="calculatorLine">
        /// A <see cref="CalculatorLineModel"/>.
        /// </param>.
        public void AddLineToCalculator(CalculatorLineModel calculatorLine)
        {
            // Lines can be added before the window is shown; the view model is created on demand
            // so they are kept for the next ShowWindow.
            this.calculatorViewModel = this.calculatorViewModel ?? new CalculatorViewModelBase();
            this.calculatorViewModel.AddOrUpdateCalculatorLine(calculatorLine);
        }

        /// <summary>
        /// Adds a line to the calculator.
        /// </summary>
        /// <param name="lineData">
        /// An object of type <see cref="IAirCalculatorLine"/>.
        /// </param>
        public void AddLineToCalculator(IAirCalculatorLine lineData)
        {
            CalculatorLineModel line = new CalculatorLineModel(lineData);
            this.AddLineToCalculator(line);
        }

        /// <summary>
        /// Gets the operation that has been touched by the user.
        /// </summary>
        /// <returns>
        /// The operationId GUID.
        /// </returns>
        public System.Guid GetCalculatorId()
        {
            // Creating the view model here means an id is returned even when no window has been
            // opened yet.
            this.calculatorViewModel = this.calculatorViewModel ?? new CalculatorViewModelBase();
            return this.calculatorViewModel.OperationId;
        }

        /// <summary>
        /// Clears all the calculator lines from the current window.
        /// </summary>
        public void ClearCalculatorLines()
        {
            // Nothing is cleared when the window has never been shown or has been unloaded, since
            // the view model is null then.
            if (null != this.calculatorViewModel)
            {
                this.calculatorViewModel.ClearLines();
            }
        }

        /// <summary>
        /// Returns the number of stops.
        /// </summary>
        /// <param name="airSegments">
        /// The list of air segments.
        /// </param>
        /// <returns>
        /// The number of stops.
        /// </returns>
        public int GetStopsNumber(ObservableCollection<AirSegment> airSegments)
        {
            // Counts the segments marked as connections; e.g. three segments with two connections
            // gives 2 stops. A null collection throws.
            return airSegments.Count - airSegments.Count(segment => !segment.Connection);
        }

        /// <summary>
        /// Returns the stops description, indicating if it is just one or many stops.
        /// </summary>
        /// <param name="stops">
        /// The amount of stops.
        /// </param>
        /// <returns>
        /// The stops description.
        /// </returns>
        public string GetStopsDescription(int stops)
        {
            // Zero and more than one take the plural text, so 0 gives "0 Stops" and 1 gives "1
            // Stop". The count is written with the invariant culture.
            return string.Format("{0} {1}", stops.ToString(CultureInfo.InvariantCulture), stops == 0 || stops > 1 ? Properties.Resources.STOPS_TEXT : Properties.Resources.STOP_TEXT);
        }

        /// <summary>
        /// Returns the currency symbol used to represent a given currency.
        /// </summary>
        /// <param name="currency">
        /// The currency code. For example, USD, EUR, etc.
        /// </param>
        /// <returns>
        /// The currency symbol to use for the given currency.
        /// </returns>
        public string GetCurrencySymbol(string currency)
        {
            // Matching is case-sensitive, so "usd" falls to the default.
            switch (currency)
            {
                case "EUR":
                    {
                        return "€";
                    }

                case "GBP":
                    {
                        return "£";
                    }

                case "USD":
                case "AUD":
                case "CAD":
                case "MXN":
                case "NZD":
                    {
                        return "$";
                    }

                case "JPY":
                case "CNY":
                    {
                        return "¥";
                    }

                case "CHF":
                    {
                        return "CHF";
                    }

                case "SEK":
                case "NOK":
                case "ISK":
                    {
                        return "kr";
                    }

                // Unlisted or null codes give the empty string, so callers show the amount without
                // a symbol.
                default:
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// Returns the total journey time summarizing the flight times.
        /// </summary>
        /// <param name="hours">
        /// The number of hours.
        /// </param>
        /// <param name="minutes">
        /// The number of minutes.
        /// </param>
        /// <returns>
        /// The journey time description.
        /// </returns>
        public string GetJourneyTime(double hours, int minutes)
        {
            // Hours are floored and minutes passed through unchanged, so 2.75 hours and 45 minutes
            // gives "2h 45m"; minutes are not range-checked.
            return string.Format("{0}h {1}m", Math.Floor(hours), minutes);
        }

        /// <summary>
        /// Launches a combo processing interstitial so the user knows that a process is ongoing.
        /// </summary>
        /// <param name="message1">
        /// The Interstitial Critical Message.
        /// </param>
        /// <param name="message2">
        /// The Interstitial Non-Critical message.
        /// </param>
        public void StartInterstitial(string message1, string message2)
        {
            // The overlay only exists on a SmartDialogWindow; with no window or another window
            // type both interstitial calls do nothing.
            SmartDialogWindow window = this.calculatorWindow as SmartDialogWindow;
            if (null != window)
            {
                window.Interstitial.Message1 = message1;
                window.Interstitial.Message2 = message2;
                window.Interstitial.StartProgress(true);
            }
        }

        /// <summary>
        /// Ends the combo processing interstitial.
        /// </summary>
        public void EndInterstitial()
        {
            SmartDialogWindow window = this.calculatorWindow as SmartDialogWindow;
            if (null != window)
            {
                window.Interstitial.EndProgress();
            }
        }

        /// <summary>
        /// Creates a dialog window to host the given <see cref="CalculatorView"/>.
        /// </summary>
        /// <param name="view">
        /// The calculator view that will be displayed on the window content.
        /// </param>
        /// <param name="title">
        /// The dialog window's title.
        /// </param>
        private void CreatePopUp(CalculatorView view, string title)
        {
            this.calculatorWindow = UIHelper.Instance.CreateNewSmartDialogWindow(title);
            this.calculatorWindow.ResizeMode = ResizeMode.NoResize;
            this.calculatorWindow.SizeToContent = SizeToContent.WidthAndHeight;
            this.calculatorWindow.Title = title;
            this.calculatorWindow.Content = view;
            // This owner is replaced a few lines later; the start location is set while it still
            // applies.
            this.calculatorWindow.Owner = UIHelper.Instance.GetActiveWindow();
            this.calculatorWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // The handler drops the view and view model when the window unloads, so the next
            // ShowWindow starts with an empty calculator.
            this.calculatorWindow.Unloaded += this.CalculatorWindowUnloaded;
            this.calculatorWindow.Owner = UIHelper.Instance.GetOwnerWindow(UIHelper.Instance.CurrentTEControl.SmartTerminalWindow);

            this.calculatorWindow.Show();
        }

        /// <summary>
        /// Unloads the calculator window.
        /// </summary>
        /// <param name="sender">
        /// An object containing the sender information.
        /// </param>
        /// <param name="e">
        /// The event args.
        /// </param>
        private void CalculatorWindowUnloaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes through the field, which by now may refer to a newer window if
            // ShowWindow ran again.
            this.calculatorWindow.Unloaded -= this.CalculatorWindowUnloaded;
            this.calculatorView = null;
            this.calculatorViewModel = null;
        }
    }
}
