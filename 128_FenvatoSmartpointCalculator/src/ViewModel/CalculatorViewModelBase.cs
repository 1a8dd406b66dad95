using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Windows.Input;

using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Calculator.Models;
using Fenvato.Smartpoint.Calculator.Helpers;

namespace Fenvato.Smartpoint.Calculator.ViewModel
{
    /// <summary>
    /// Holds the fare lines of one agency, work area and connection, keeps their total and shared
    /// currency, and exposes the distinct action captions as buttons.
    /// </summary>
    public class CalculatorViewModelBase : ViewModelBase
    {
        #region DI

        private string totalAmount;

        private string currency;

        private string currencySymbol;

        private ObservableCollection<String> calculatorButtons;

        private bool canExecuteCommand;

        // Store the last Pcc in order to accept lines from the same environment
        private string currentPcc;

        // Store the last WorkArea in order to accept lines from the same environment
        private string currentWorkArea;

        // Store the last ConnectionDescription in order to accept lines from the same environment
        private string currentConnectionDescription;

        private string lastActionCaption;

        private List<CalculatorSingleActionModel> lastSubActions;

        private ObservableCollection<String> subActionButtons;

        private ContextMenu contextMenu;

        #endregion

        #region CN


        public CalculatorViewModelBase()
        {
            this.CalculatorLines = new ObservableCollection<CalculatorLineModel>();
            this.CanExecuteCommand = true;
            this.ClearCommand = new RelayCommand((object vm) =>
            {
                this.Clear();
            });
            this.CalculatorButtonCommand = new RelayCommand((object param) =>
            {
                this.DoCalculatorButtonActionsByName(param);
            },
            (object vm) =>
            {
                return this.CanExecuteCommand;
            });
            this.CalculatorSubButtonCommand = new RelayCommand((object param) =>
            {
                this.DoCalculatorSubButtonActionsByName(param);
            });
            this.CalculatorHidePopupCommand = new RelayCommand((object vm) => CalculatorHelper.Instance.CloseWindow());
            this.totalAmount = string.Empty;
            this.currency = string.Empty;
            this.currencySymbol = string.Empty;

            this.currentPcc = string.Empty;
            this.currentWorkArea = string.Empty;
            this.currentConnectionDescription = string.Empty;

            this.CalculatorButtons = new ObservableCollection<string>();
            this.SubActionButtons = new ObservableCollection<string>();

            this.OperationId = Guid.Empty;
        }

        #endregion

        #region PROPERTIES

        // Used only for internal purposes. Do not bind.
        public ObservableCollection<CalculatorLineModel> CalculatorLines { get; set; }

        /// <summary>
        /// Total amount as string, always decorated with a number of decimals equal to the calculation choices (currently only two).
        /// </summary>
        public string TotalAmount
        {
            get { return this.totalAmount; }
            set
            {
                this.totalAmount = value;
                this.OnPropertyChanged("TotalAmount");
            }
        }

        /// <summary>
        /// Common currency for the summed up lines. Defaulted to empty if no line has both a currency and a currency symbol.
        /// </summary>
        public string Currency
        {
            get { return this.currency; }
            set
            {
                this.currency = value;
                this.OnPropertyChanged("Currency");
            }
        }

        /// <summary>
        /// Common currency symbol for the summed up lines. Defaulted to empty if no line has both a currency and a currency symbol.
        /// </summary>
        public string CurrencySymbol
        {
            get { return this.currencySymbol; }
            set
            {
                this.currencySymbol = value;
                this.OnPropertyChanged("CurrencySymbol");
            }
        }

        /// <summary>
        /// Exposes a way for the integrators to get the four button names so that they could make the themes using it.
        /// Note: Do not add logic for the buttons directly in the view. It makes integrator's life harder.
        /// </summary>
        public ObservableCollection<string> CalculatorButtons
        {
            get { return this.calculatorButtons; }
            set
            {
                this.calculatorButtons = value;
                this.OnPropertyChanged("CalculatorButtons");
            }
        }

        /// <summary>
        /// It is used for the integration side to make sure only one command is being executed at a time.
        /// This is used mainly due to the use of the interstitial and, in some cases there might be trigger of two different events so this is to make sure that, while a command is being executed if a second one comes, it is ignored.
        /// </summary>
        public bool CanExecuteCommand
        {
            get { return this.canExecuteCommand; }
            set
            {
                this.canExecuteCommand = value;
                this.OnPropertyChanged("CanExecuteCommand");
            }
        }

        /// <summary>
        /// Identifies the action currently being executed. It is set before executing any action and reverted on complete.
        /// </summary>
        public Guid OperationId { get; set; }

        /// <summary>
        /// Exposes a way for the integrators to get the submenu for buttons with multiple actions so that they could make the themes using it.
        /// </summary>
        public ObservableCollection<string> SubActionButtons
        {
            get { return this.subActionButtons; }
            set
            {
                this.subActionButtons = value;
                this.OnPropertyChanged("SubActionButtons");
            }
        }

        /// <summary>
        /// Binding to the Clear Command
        /// </summary>
        public ICommand ClearCommand { get; set; }

        /// <summary>
        /// Binding to the Button Command
        /// </summary>
        public ICommand CalculatorButtonCommand { get; set; }

        /// <summary>
        /// Binding to the Button SubCommand
        /// </summary>
        public ICommand CalculatorSubButtonCommand { get; set; }

        /// <summary>
        /// Binding to the Hide Popup Command
        /// </summary>
        public ICommand CalculatorHidePopupCommand { get; set; }

        /// <summary>
        /// Context menu for the buttons having multiple actions resulted from multiple lines having multiple actions with the same name.
        /// </summary>
        public ContextMenu ContextMenu
        {
            get { return this.contextMenu; }
            set
            {
                this.contextMenu = value;
                this.OnPropertyChanged("ContextMenu");
            }
        }
        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// Adds a calculator line to the calculator. If a line with same key exists, that line is replaced with the given one.
        /// In addition to that, it computes various aspects of the new calculator setup - total amount of the lines, what are the elligible calculator buttons, etc.
        /// </summary>
        /// <param name="calculatorLine">The line to be added to the calculator.</param>
        public void AddOrUpdateCalculatorLine(CalculatorLineModel calculatorLine)
        {
            string errorMsg;
            // An empty calculator accepts any line, because the stored environment and currency
            // have nothing to compare against yet.
            if (!this.CalculatorLines.Any() || this.CanAddOrUpdateCalculatorLine(calculatorLine, out errorMsg))
            {
                // The environment is captured only after the check passes, so the next line is
                // compared against the session of the last accepted line.
                this.currentPcc = Smartpoint.Helpers.UI.UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc;
                this.currentWorkArea = Smartpoint.Helpers.UI.UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentWorkArea;
                this.currentConnectionDescription = Smartpoint.Helpers.UI.UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.Description;

                // Keys are compared with case, so "ab" and "AB" count as two lines.
                if (!this.CalculatorLines.Any(c => c.Key.Equals(calculatorLine.Key, StringComparison.InvariantCulture)))
                {
                    // Not in the collection so simply add it
                    this.CalculatorLines.Add(calculatorLine);
                }
                else
                {
                    // Get and replace it
                    var oldLine = this.CalculatorLines.First(c => c.Key.Equals(calculatorLine.Key, StringComparison.InvariantCulture));
                    // Replacing at the same index keeps the line order, which decides the first
                    // line used for currency and for button order.
                    var index = this.CalculatorLines.IndexOf(oldLine);
                    this.CalculatorLines.RemoveAt(index);
                    this.CalculatorLines.Insert(index, calculatorLine);
                }

                // The decimals of the latest line format the whole total, even when earlier lines
                // carried a different count.
                this.CalculateTotal(calculatorLine.DecimalPlaces);
                this.GetCalculatorButtons();
            }
            else
            {
                Smartpoint.Helpers.UI.UIHelper.Instance.ShowMessageBox(errorMsg, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Removes all the lines from calculator. Equivalent to clear but without making the calculator empty in all aspects.
        /// </summary>
        public void ClearLines()
        {
            this.CalculatorLines.Clear();
        }
        #endregion

        #region PRIVATE METHODS

        /// <summary>
        /// Computes the total sum of all calculator lines and decorates it with a number of decimals given as parameter.
        /// The currency and the currency symbol are taken from the first line having both of them set; otherwise they are empty.
        /// </summary>
        /// <param name="decimalPlaces">The decimals it should be decorated with. The ViewModel does not perform any rounding since all AirQuote vales are in "minor units" (both USD, AUD and JPY for example have 2 decimals - so a cent would be 23 or 01, JPY, which does not count decimals it would mean 23 yen and 01 yen, respectively</param>
        private void CalculateTotal(int decimalPlaces)
        {
            // With 2 places the format becomes "{0:N2}", so a sum of 1234.5 shows as "1,234.50"
            // whatever the user culture is.
            var currencyFormat = "{0:N" + decimalPlaces.ToString(CultureInfo.InvariantCulture) + "}";
            var total = String.Format(CultureInfo.InvariantCulture, currencyFormat, this.CalculatorLines.Sum(c => c.TotalAmount));
            this.TotalAmount = total.ToString(CultureInfo.InvariantCulture);
            // Both are reset first, so that they stay empty when no line has both a currency and a
            // symbol.
            this.Currency = String.Empty;
            this.CurrencySymbol = String.Empty;

            var anyNonEmptyCurrencyAndSymbol = this.CalculatorLines.FirstOrDefault(c => !String.IsNullOrEmpty(c.Currency) && !String.IsNullOrEmpty(c.CurrencySymbol));

            if (anyNonEmptyCurrencyAndSymbol != null)
            {
                this.Currency = anyNonEmptyCurrencyAndSymbol.Currency;
                this.CurrencySymbol = anyNonEmptyCurrencyAndSymbol.CurrencySymbol;
            }
        }

        /// <summary>
        /// Clears all calculator lines and its properties as when the integrator creates the calculator.
        /// The only difference is that it resets also the pcc, work area and connection name.
        /// </summary>
        private void Clear()
        {
            this.CalculatorLines.Clear();
            // Two decimals are used because there is no line left to supply a count, which gives a
            // total of "0.00".
            this.CalculateTotal(2);
            this.GetCalculatorButtons();

            // The environment is reset last, so the next added line is accepted from any session.
            this.currentPcc = string.Empty;
            this.currentWorkArea = string.Empty;
            this.currentConnectionDescription = string.Empty;
        }

        /// <summary>
        /// Given a selection of calculator lines, gives all the calculator button names for that particular selection.
        /// Since they are ubiquitous there is no point to have them more than one so it gets all the distinct action captions/names from all calculator lines.
        /// </summary>
        private void GetCalculatorButtons()
        {
            // The list is rebuilt from scratch on every change, so buttons of removed or replaced
            // lines disappear.
            this.CalculatorButtons.Clear();

            // We need all buttons for the lines so that we don't have repetitions - n -> 1.

            this.CalculatorLines.ToList().ForEach(cl =>
            {
                if (cl.CalculatorActions != null)
                {
                    cl.CalculatorActions.ForEach(ac =>
                    {
                        // Captions match without case, so the first spelling met wins, and the
                        // button order follows the line order.
                        if (!this.CalculatorButtons.Any(cb => cb.Equals(ac.Caption, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            this.CalculatorButtons.Add(ac.Caption);
                        }
                    });
                }
            });
        }

        /// <summary>
        /// Triggers the execution of the command given as parameter.
        /// </summary>
        /// <param name="parameter">The button that was executed - name, caption, and executing logic.</param>
        private void DoCalculatorButtonActionsByName(object parameter)
        {
            if (parameter is string)
            {
                try
                {
                    // This caption is kept even when no line owns the action.
                    this.lastActionCaption = parameter.ToString();

                    // Unique operation ID per action selected
                    this.OperationId = Guid.NewGuid();

                    // Only the first line with the caption decides whether it is a single or a
                    // multiple action, and the dispatch covers all lines.
                    var calculatorLine = this.CalculatorLines.FirstOrDefault(c => c.CalculatorActions != null && c.CalculatorActions.Any(ac => ac.Caption.Equals(parameter.ToString(), StringComparison.InvariantCultureIgnoreCase)));
                    if (calculatorLine != null)
                    {
                        var action = calculatorLine.CalculatorActions.First(ac => ac.Caption.Equals(parameter.ToString(), StringComparison.InvariantCultureIgnoreCase));
                        // The exact type is compared, so a subclass of either action model matches
                        // neither branch and nothing runs.
                        if (action.GetType() == typeof(CalculatorSingleActionModel))
                        {
                            this.ProcessSingleAction(parameter.ToString());
                        }
                        else if (action.GetType() == typeof(CalculatorMultipleActionModel))
                        {
                            this.ProcessMultipleAction(parameter.ToString());
                        }
                    }
                }
                finally
                {
                    // Reset the operation ID !!!
                    this.OperationId = Guid.Empty;
                }
            }
        }

        /// <summary>
        /// Executes the action (command) handler for all lines having such action.
        /// </summary>
        /// <param name="caption">The caption of the action whose logic has to be executed</param>
        private void ProcessSingleAction(string caption)
        {
            try
            {
                // The busy indicator starts before the flag is lowered, and both are undone in
                // finally, so a failing command cannot leave the buttons disabled.
                CalculatorHelper.Instance.StartInterstitial(Properties.Resources.WORKINPROGRESS_MESSAGE, string.Empty);

                // While this is false, CalculatorButtonCommand refuses to run, so a second click
                // during the run is ignored.
                this.CanExecuteCommand = false;

                // Execute the single actions having the given caption on every line.
                this.CalculatorLines.Where(cl => cl.CalculatorActions != null).ToList().ForEach(cl =>
                {
                    // Each line runs every single action with this caption, so a line holding two
                    // matches runs both.
                    cl.CalculatorActions.Where(ac => ac.Caption.Equals(caption.ToString(), StringComparison.InvariantCultureIgnoreCase))
                        .OfType<CalculatorSingleActionModel>()
                        .ToList()
                        .ForEach(ac => ac.Command.Execute(null));
                });
            }
            finally
            {
                this.CanExecuteCommand = true;
                CalculatorHelper.Instance.EndInterstitial();
            }
        }

        /// <summary>
        /// Handles the events that displays the menu for the submmenu for an action that has more actions in one of the calculator lines.
        /// </summary>
        /// <param name="caption">The caption of the action whose submenu has to be displayed.</param>
        private void ProcessMultipleAction(string caption)
        {
            // First build the list of commands to be executed
            this.lastSubActions = new List<CalculatorSingleActionModel>();
            // Lines are kept only when they hold a multiple action with this caption, and single
            // actions with the same caption are ignored here.
            var commandsLines = this.CalculatorLines.Where(cl => cl.CalculatorActions != null && cl.CalculatorActions.Any(ac => ac.Caption.Equals(caption, StringComparison.InvariantCultureIgnoreCase) && ac.GetType() == typeof(CalculatorMultipleActionModel))).ToList();
            commandsLines.ForEach(cl =>cl.CalculatorActions.Where(ac => ac.Caption.Equals(caption, StringComparison.InvariantCultureIgnoreCase))
                .OfType<CalculatorMultipleActionModel>()
                .ToList()
                .ForEach(cm => 
                {
                    this.lastSubActions.AddRange(cm.Commands);
                }));

            // FindResource throws when the style key cannot be found.
            ContextMenu context = new ContextMenu
            {
                Style = (Style)Application.Current.FindResource("LightGrayContextMenu")
            };

            // Grouping here is case sensitive, while execution matches without case, so one menu
            // entry can run actions whose captions differ only in case.
            this.lastSubActions.GroupBy(ca => ca.Caption)
                .Select(group => group.First().Caption)
                .ToList()
                .ForEach(ca => context.Items.Add(new Controls.SmartMenuItem()
                {
                    Header = ca,
                    Command = this.CalculatorSubButtonCommand,
                    CommandParameter = ca,
                    Style = (Style)Application.Current.FindResource("LightGrayContextMenuItem")
                }));

            // The menu is opened before it is published, so binding listeners receive one that is
            // already showing.
            context.IsOpen = true;
            this.ContextMenu = context;
        }

        /// <summary>
        /// Triggers the submenu command for a line having a multiple action when a particular submenu option is selected.
        /// </summary>
        /// <param name="parameter">The caption/name rof the submenu action whose logic should be triggered</param>
        private void DoCalculatorSubButtonActionsByName(object parameter)
        {
            // This path does not lower CanExecuteCommand and does not set OperationId.
            if (parameter is string)
            {
                try
                {
                    var caption = parameter.ToString();

                    CalculatorHelper.Instance.StartInterstitial(Properties.Resources.WORKINPROGRESS_MESSAGE, string.Empty);

                    // Every gathered sub action with a matching caption runs, which covers each
                    // line that offered it.
                    this.lastSubActions.Where(a => a.Caption.Equals(caption, StringComparison.InvariantCultureIgnoreCase))
                        .ToList()
                        .ForEach(a => a.Command.Execute(null));
                }
                finally
                {
                    CalculatorHelper.Instance.EndInterstitial();
                }
            }
        }

        /// <summary>
        /// Checks whether a new calculator line can be added to the collection without issues.
        /// Checks for:  different currency (not the same as others), different pcc, different work area, different connection.
        /// </summary>
        /// <param name="calculatorLine">The calculator line to be checked</param>
        /// <param name="errorMessage">The message that is to be displayed when one of the above issues are encountered.</param>
        /// <returns>True or False based on whether a line can (True), or cannot (False) be added to the calculator.</returns>
        private bool CanAddOrUpdateCalculatorLine(CalculatorLineModel calculatorLine, out string errorMessage)
        {
            bool result = false;

            errorMessage = string.Empty;

            // Only the currency code is compared, without case, and the symbol is not.
            if(!this.CalculatorLines.All(c => string.Equals(c.Currency, calculatorLine.Currency, StringComparison.InvariantCultureIgnoreCase)))
            {
                errorMessage = Properties.Resources.ERROR_CALCULATOR_SAME_CURRENCY;
            }
            else if(this.currentPcc != Smartpoint.Helpers.UI.UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc)
            {
                errorMessage = Properties.Resources.ERROR_CALCULATOR_DIFFERENT_PCC;
            }
            else if(this.currentWorkArea != Smartpoint.Helpers.UI.UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentWorkArea)
            {
                errorMessage = Properties.Resources.ERROR_CALCULATOR_DIFFERENT_WORKAREA;
            }
            else if(this.currentConnectionDescription != Smartpoint.Helpers.UI.UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.Description)
            {
                errorMessage = Properties.Resources.ERROR_CALCULATOR_DIFFERENT_CONNECTION;
            }
            else
            {
                result = true;
            }

            return result;
        }
        #endregion
    }
}
