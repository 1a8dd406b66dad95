/*
 * Wraps one benchmarking fare option for display and action. The constructor derives visibility
 * flags, a rebook command, the total and a modifier tooltip from the OptionModel and its
 * preferencing policy. It also builds reason-code inputs from the placeholders found in the
 * policy's document entries. Placeholders ending in DESC become free-text fields; others become
 * combo lists filled from session variables or an external web service. DoDocument later
 * substitutes the user's reason-code values, fare variables and general variables into each
 * document entry for the current host, and sends the resulting commands to the PNR viewer. Rebook
 * hands the model to ShoppingHelper while a static rebooking flag is raised, and Clone rebuilds a
 * fresh instance from the same model and service.
 */
namespace Fenvato.Smartpoint.Plugins.AutoBenchmarking.ViewModel
{
    using Autofac;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows.Input;
    using Fenvato.DocumentationLibrary;
    using Fenvato.MvvmHelper;
    using Fenvato.PolicyGateway.Models.Preferencing;
    using Fenvato.Smartpoint.CommonLibrary.Shopping;
    using Fenvato.Smartpoint.Enterprise.Extensions;
    using Fenvato.Smartpoint.Enterprise.Helpers;
    using Fenvato.Smartpoint.Enterprise.Model;
    using Fenvato.Smartpoint.FocalpointShopping.Module.SharedServices.ViewModels;
    using Fenvato.Smartpoint.Helpers.Core;
    using Fenvato.Smartpoint.Helpers.UI;
    using Fenvato.Smartpoint.Plugins.AutoBenchmarking.Helper;
    using Fenvato.Smartpoint.Plugins.AutoBenchmarking.Model;
    using Fenvato.Smartpoint.Plugins.AutoBenchmarking.Properties;
    using Fenvato.GallaDor.Business.Interfaces;
    using Fenvato.GallaDor.Container;
    using Fenvato.GallaDor.Framework.Interfaces;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Search;


    /// <summary>
    /// ViewModel representing an OptionModel
    /// </summary>
    public class OptionViewModel : ValidationViewModelBase, ICloneable
    {

        #region Constants
        /// <summary>
        /// Matches a placeholder enclosed in percent signs, made of word characters, dots, dashes,
        /// slashes, backslashes, whitespace and equals signs. Because % is not in the class, each
        /// match ends at the next %. For example, "RMK %REASON=DESC% %CODE%" yields "%REASON=DESC%"
        /// and "%CODE%".
        /// </summary>
        private const string RegExpressionValidator = @"(\%[\w_\d\.\-/\\\s\=]+\%)";
        /// <summary>
        /// Compared as text with the policy's CommandType metadata value; when they are equal, the
        /// modifiers tooltip shows the transaction resource text instead of the policy modifiers.
        /// </summary>
        private const int TransactionCommandType = 6;
        #endregion

        /// <summary>
        /// Set once in the constructor and true when the model has no AirFareQuote. In that case
        /// the current filed fare price is not computed, and the book, rebook, modifiers, reason
        /// code and trip quote controls are hidden.
        /// </summary>
        private readonly bool IsFiledFare; //** This flag is used to indicate if this fare is currently filed

        #region Fields

        private Collection<FareViewModel> fareViewModels;
        private bool showFares;
        private bool showIsDocument;
        private bool showIsTripQuotes;
        private bool showSegments;
        private bool showBookButton;
        private bool showRebookButton;
        private bool showModifiersUsedButton;
        private bool showReasonCodes;
        private bool isLowCost;
        private string modifierBtnToolTip;
        /// <summary>
        /// Formatted sum of the current filed fare totals. It stays null for a filed fare, so the
        /// string comparison with TotalAmount cannot match in that case.
        /// </summary>
        private string currentFiledFarePrice;
        private OptionModel optionModel;
        /// <summary>
        /// Created only when the option differs from the current filed fare; otherwise Rebook
        /// returns null.
        /// </summary>
        private ICommand rebookCommand;
        private ISmartpointCoreService smartpointCoreService;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="OptionViewModel"/> class
        /// </summary>
        public OptionViewModel(OptionModel optionModel, ISmartpointCoreService smartpointCoreService)
        {
            // The field must be assigned before BuildReasonCodes and CheckIfOptionIsEditable run,
            // because both read this.optionModel rather than a parameter.
            this.optionModel = optionModel;
            this.smartpointCoreService = smartpointCoreService;
            IsFiledFare = optionModel.AirFareQuote == null;

            if (!IsFiledFare)
            {
                // Example: current filed fares of 250 and 300 sum to 550, which is formatted by
                // ToPrice for the string comparison with TotalAmount further down.
                currentFiledFarePrice = optionModel.CurrentFiledFare.Fares.Sum(x => x.TotalAmount).ToPrice();
            }

            ReasonCodes = BuildReasonCodes();

            // With no fares, ShowNoFareFoundMessage hides the fare-related sections and no rebook
            // command is created.
            if (this.optionModel.Fares != null && this.optionModel.Fares.Any())
            {
                fareViewModels = new Collection<FareViewModel>();
                foreach (var fare in this.optionModel.Fares)
                {
                    // Each fare view model receives this option as its parent, plus the editable
                    // flag read from the ISEDITABLE policy metadata.
                    fareViewModels.Add(new FareViewModel(this, fare, CheckIfOptionIsEditable(optionModel)));
                }

                if (this.optionModel.Segments.Any())
                {
                    showSegments = true;
                }
                else
                {
                    showSegments = false;
                }

                // isLowCost is OR-accumulated, so a single low cost carrier segment, or a segment
                // with provider code ACH, marks the whole option as low cost.
                foreach (var segment in this.optionModel.Segments.OfType<AirSegment>())
                {
                    isLowCost |= Fenvato.Smartpoint.Controls.Pnr.Common.IsLowCostCarrier(segment.Carrier.Code) || segment.ProviderCode == "ACH";
                }

                // Defaults for an option that has fares. The filed-fare and low-cost checks below
                // only switch controls off, and where both apply the later check wins for book and
                // rebook.
                showBookButton = false;
                showRebookButton = true;
                showSegments = true;
                showModifiersUsedButton = true;
                showReasonCodes = true;
                showIsDocument = true;
                showIsTripQuotes = true;
                showFares = true;

                if (IsFiledFare)
                {
                    showBookButton = false;
                    showRebookButton = false;
                    showModifiersUsedButton = false;
                    showReasonCodes = false;
                    showIsDocument = true;
                    showIsTripQuotes = false;
                }

                // Low cost options never offer book or rebook, even when they are not filed fares.
                if (IsLowCost)
                {
                    showBookButton = false;
                    showRebookButton = false;
                }

                if (this.optionModel != null)
                {
                    // Assigning through the property raises a TotalAmount change notification.
                    TotalAmount = this.optionModel.TotalAmount.ToPrice();
                }
                else
                {
                    TotalAmount = string.Empty;
                }

                // The rebook button is hidden only when the formatted total equals the filed fare
                // price and every option segment matches a filed segment, for example a total of
                // 550.00 against a filed 550.00 with identical flights. In every other case the
                // rebook command is created, even when the low-cost or filed-fare check has
                // already hidden the button.
                if (TotalAmount.Equals(currentFiledFarePrice, StringComparison.InvariantCulture) && this.optionModel.Segments.All(IsSegmentContainedInCurrentFiledFareSegments))
                {
                    showRebookButton = false;
                }
                else
                {
                    rebookCommand = new RelayCommand(PerformRebook);
                }
            }
            else
            {
                ShowNoFareFoundMessage();
            }

            if (this.optionModel.Policy != null)
            {
                // SingleOrDefault throws if more than one ISAUTOMATIC entry exists, and bool.Parse
                // throws on text that is not a boolean. An automatic policy makes IsDocument false
                // and IsAddTripQ true; without the entry, both stay false.
                var automaticMetadata = ((BasePreferencingRuleModel)this.optionModel.Policy).MetadataCollection.SingleOrDefault(p => p.FieldName != null && p.FieldName.Equals("ISAUTOMATIC", StringComparison.InvariantCultureIgnoreCase));
                if (automaticMetadata != null)
                {
                    IsDocument = !bool.Parse(automaticMetadata.FieldValue.ToString());
                    IsAddTripQ = !IsDocument;
                }
            }

            if (this.optionModel.Policy != null)
            {
                // When a policy exists, Single requires exactly one CommandType metadata entry,
                // otherwise construction throws. Its value is compared as text with the constant's
                // string form.
                if (((PreferencingMetadataModel)((BasePreferencingRuleModel)this.optionModel.Policy).MetadataCollection.Single(m => m.FieldName != null && m.FieldName.Equals("CommandType", StringComparison.OrdinalIgnoreCase))).FieldValue.ToString().Equals(TransactionCommandType.ToString(), StringComparison.InvariantCultureIgnoreCase))
                {
                    this.modifierBtnToolTip = Resources.Autobenchmarking_Transaction_CurrentFiledFare;
                }
                else
                {

                    this.modifierBtnToolTip = this.optionModel.Policy.ModifiersUsed.ToUpperInvariant();
                }

                // If the policy gives empty modifiers, the option description becomes the tooltip
                // instead.
                if (string.IsNullOrEmpty(this.modifierBtnToolTip))
                {
                    this.modifierBtnToolTip = this.optionModel.Description;
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Indicates whether the option is to be documented
        /// </summary>
        public bool IsDocument { get; set; }

        /// <summary>
        /// When the ISAUTOMATIC entry exists, this is set to the opposite of IsDocument; otherwise
        /// it keeps its default false.
        /// </summary>
        public bool IsAddTripQ { get; set; }

        /// <summary>
        /// Dependency property to show fares gridview 
        /// </summary>
        public bool ShowFares => showFares;


        /// <summary>
        /// Command to perform the rebook
        /// </summary>
        public ICommand Rebook => rebookCommand;

        /// <summary>
        /// Dependency property to show the document option 
        /// </summary> 
        public bool ShowIsDocument => showIsDocument;

        /// <summary>
        /// True only for options that have fares and are not filed fares.
        /// </summary>
        public bool ShowIsTripQuotes => showIsTripQuotes;

        /// <summary>
        /// Dependency property to show book button 
        /// </summary>
        public bool ShowBookButton => showBookButton;

        /// <summary>
        /// Dependency property to show segments gridview 
        /// </summary>
        public bool ShowSegments => showSegments;

        /// <summary>
        /// Dependency property to show rebook button 
        /// </summary>
        public bool ShowRebookButton => showRebookButton;

        /// <summary>
        /// Dependency property to show modifiers used button 
        /// </summary>
        public bool ShowModifiersUsedButton => showModifiersUsedButton;

        /// <summary>
        /// Dependency property to show reason codes button 
        /// </summary>
        public bool ShowReasonCodes => showReasonCodes;

        /// <summary>
        /// Indicates whether the option contains a low cost carrier segment 
        /// </summary>
        public bool IsLowCost => isLowCost;

        /// <summary>
        /// Tool tip for modifier button 
        /// </summary>
        public string ModifierBtnToolTip => modifierBtnToolTip;

        /// <summary>
        /// Gets the Segments
        /// </summary>
        public Collection<SegmentViewModel> Segments
        {
            get
            {
                // A new collection of new SegmentViewModel objects is built on every read, and
                // non-air segments are skipped. A null segment list gives an empty collection.
                var segmentViewModelList = new Collection<SegmentViewModel>();
                if (optionModel.Segments != null)
                {
                    // for each segment build segment view model
                    foreach (var airSegment in optionModel.Segments.OfType<AirSegment>())
                    {
                        segmentViewModelList.Add(new SegmentViewModel(airSegment));
                    }
                }

                return segmentViewModelList;
            }
        }

        /// <summary>
        /// Gets the ReasonCodes
        /// Called once.
        /// </summary>
        public Collection<ReasonCodeViewModel> ReasonCodes { get; set; }

        /// <summary>
        /// Gets the fares
        /// </summary>
        public Collection<FareViewModel> Fares => fareViewModels;

        /// <summary>
        /// The Total amount
        /// </summary>
        private string totalAmount = string.Empty;
        /// <summary>
        /// Holds the formatted option total set by the constructor. It stays empty when the option
        /// has no fares.
        /// </summary>
        public string TotalAmount
        {
            get
            {
                return totalAmount;
            }
            set
            {
                totalAmount = value;
                OnPropertyChanged("TotalAmount");
            }
        }

        /// <summary>
        /// Gets the differential with filed fare
        /// </summary>
        public string DifferentialWithFiledFare
        {
            get
            {
                // Example: an option total of 520 against filed fares summing to 500 gives 20,
                // shown with a leading plus. A negative difference gets no added plus sign. The
                // whole formatted text is upper-cased.
                if (this.optionModel != null && this.optionModel.CurrentFiledFare != null && this.optionModel.CurrentFiledFare.Fares != null)
                {
                    var newFare = this.optionModel.TotalAmount;
                    var currentFare = this.optionModel.CurrentFiledFare.Fares.Sum(f => f.TotalAmount);
                    var currentDifferential = newFare - currentFare;

                    return string.Format(Resources.UI_DifferentialOptionFareText, currentDifferential >= 0 ? "+" : string.Empty, currentDifferential.ToPrice(), Currency).ToUpper();
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the fare number when this fare is a filed fare
        /// </summary>
        public string FareNumber
        {
            get
            {
                if (this.optionModel != null)
                {
                    return this.optionModel.CurrentFiledFare.Number.ToString();
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the base amount
        /// </summary>
        public string BaseAmount
        {
            get
            {
                if (this.optionModel != null)
                {
                    return this.optionModel.BaseAmount.ToPrice();
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the tax amount
        /// </summary>
        public string TaxAmount
        {
            get
            {
                if (this.optionModel != null)
                {
                    return this.optionModel.TaxAmount.ToPrice();
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the currency
        /// </summary>
        public string Currency
        {
            get
            {
                if (this.optionModel != null && this.optionModel.Currency != null)
                {
                    return this.optionModel.Currency.Code;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the description of optionModel
        /// </summary>
        public string OptionDescription
        {
            get
            {
                if (this.optionModel != null && this.optionModel.Description != null)
                {
                    return this.optionModel.Description.ToUpper();
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the Additional Info in Fare Header sent from Post Sell
        /// </summary>
        public string AditionalInfoInTotalFaresHeader
        {
            get
            {
                if (this.optionModel == null || string.IsNullOrEmpty(optionModel.AditionalInfoInTotalFaresHeader))
                {
                    return string.Empty;
                }

                return optionModel.AditionalInfoInTotalFaresHeader;
            }
        }

        /// <summary>
        /// Exposes the wrapped model; DoDocument reads the policy's document entries through it.
        /// </summary>
        public OptionModel OptionModel => this.optionModel;

        public AirfareSearchCriteria SearchObject
        {
            get
            {
                // SendToTripQuotes falls back to the policy's LowCostFareSearch when this returns
                // null.
                if (this.optionModel != null)
                {
                    return this.optionModel.SearchObject;
                }
                else
                {
                    return null;
                }
            }

        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Checks whether the segment matches one of the current filed fare segments
        /// </summary>
        private bool IsSegmentContainedInCurrentFiledFareSegments(AirSegment segment)
        {
            // Returns true only when the filed fare has as many segments as the option and one
            // filed air segment matches this segment on start and end time, destination, origin,
            // carrier and flight number. The constructor calls it through All, so each option
            // segment must find some match; the matching is not one-to-one.
            if (optionModel.CurrentFiledFare.Segments != null && optionModel.CurrentFiledFare.Segments.Count == optionModel.Segments.Count)
            {
                foreach (var filedSegment in optionModel.CurrentFiledFare.Segments.OfType<AirSegment>())
                {
                    if (filedSegment.StartDateTime.Equals(segment.StartDateTime))
                    {
                        if (filedSegment.EndDateTime.Equals(segment.EndDateTime) && filedSegment.Destination.Equals(segment.Destination) && filedSegment.Origin.Equals(segment.Origin) && filedSegment.Carrier.Equals(segment.Carrier))
                        {
                            if (filedSegment.FlightNumber.Equals(segment.FlightNumber))
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Reads the editable flag from the policy metadata
        /// </summary>
        private bool CheckIfOptionIsEditable(OptionModel optionModel)
        {
            // Stays false when the policy, the entry or its value is missing, and also when the
            // value cannot be parsed, because TryParse sets false on failure. The policy is read
            // from the field, not from the parameter.
            bool isEditable = false;
            if (this.optionModel.Policy != null)
            {
                var editableMetadata = ((BasePreferencingRuleModel)this.optionModel.Policy).MetadataCollection.SingleOrDefault(p => p.FieldName != null && p.FieldName.Equals("ISEDITABLE", StringComparison.InvariantCultureIgnoreCase));
                if (editableMetadata != null && editableMetadata.FieldValue != null)
                {
                    bool.TryParse(editableMetadata.FieldValue.ToString(), out isEditable);
                }
            }

            return isEditable;
        }

        /// <summary>
        /// Hides fare related sections when no fare was found
        /// </summary>
        private void ShowNoFareFoundMessage()
        {
            // Documenting stays visible even without fares, so such an option can still be
            // documented.
            showSegments = false;
            showReasonCodes = false;
            showFares = false;
            showBookButton = false;
            showRebookButton = false;
            showIsDocument = true;
            showIsTripQuotes = false;
        }

        /// <summary>
        /// Rebooks the option
        /// </summary>
        private void PerformRebook(object parameter)
        {
            // The static IsRebooking flag is raised only for the duration of the rebook.
            // ShoppingHelper.Fare must be set before Rebook is called, and the fare reporting
            // window is closed only when Rebook reports success.
            BenchmarkingLauncher.IsRebooking = true;
            ShoppingHelper.Fare = optionModel;
            if (ShoppingHelper.Rebook())
            {
                smartpointCoreService.CloseWindowByWindowID(Resources.BenchmarkingFareHelper_Fare_Reporting);
            }

            BenchmarkingLauncher.IsRebooking = false;
        }

        /// <summary>
        /// This function gets placeholders for command pattern.
        /// </summary>
        /// <param name="commandPattern"></param>
        /// <returns></returns>
        private List<string> GetPlaceHolders(string commandPattern)
        {
            // Each match has its percent signs removed, so "%REASON=DESC%" yields "REASON=DESC".
            // Duplicates within one pattern are kept here and removed by BuildReasonCodes.
            Regex expression = new Regex(RegExpressionValidator, RegexOptions.Compiled);

            var matchs = expression.Matches(commandPattern).Cast<Match>().ToList();

            var placeHolders = new List<string>();
            foreach (var item in matchs)
            {
                placeHolders.Add(item.Value.Replace("%", string.Empty));
            }
            return placeHolders;
        }

        private Collection<ReasonCodeViewModel> BuildReasonCodes()
        {
            // Called once from the constructor, and the result is assigned to ReasonCodes.
            // Placeholders are gathered from all document entries without duplicates, in
            // first-seen order, and each one yields at most one reason code.
            Collection<ReasonCodeViewModel> reasonCodes = new Collection<ReasonCodeViewModel>();
            // Both services are resolved from the container on every call, including the call made
            // by each Clone.
            ISessionVariablesService sessionVariablesService = PnrAssistContainer.Instance.Resolve<ISessionVariablesService>();
            IWebServiceService webService = PnrAssistContainer.Instance.Resolve<IWebServiceService>();

            if (optionModel.Policy != null && optionModel.Policy.DocumentEntries != null)
            {
                List<string> placeHolders = new List<string>();
                foreach (var entry in optionModel.Policy.DocumentEntries)
                {
                    var placeHolderNames = GetPlaceHolders(entry.CommandPattern);

                    foreach (var placeHolderName in placeHolderNames)
                    {
                        if (!placeHolders.Contains(placeHolderName))
                        {
                            placeHolders.Add(placeHolderName);
                        }
                    }
                }

                foreach (var placeHolder in placeHolders)
                {
                    // Matching is case-insensitive. Example: "REASON=DESC" becomes a text field
                    // titled "REASON", while "HOTELDESC" gets the title "Description".
                    if (placeHolder.EndsWith("DESC", StringComparison.InvariantCultureIgnoreCase))
                    {
                        var title = "Description";

                        if (placeHolder.EndsWith("=DESC", StringComparison.InvariantCultureIgnoreCase))
                        {
                            title = placeHolder.Replace("=DESC", string.Empty);
                        }

                        reasonCodes.Add(new ReasonCodeTxtVM(new ReasonCodeModel { Placeholder = placeHolder, Title = title }));
                    }
                    else
                    {
                        // Database session variables take priority; the external service is
                        // queried only when this call returns null.
                        var sessionVariableDataFromDB = sessionVariablesService.GetListSessionVariableByNameAndFlow(placeHolder);
                        if (sessionVariableDataFromDB == null)
                        {
                            //get list from external service
                            var externalServiceVariable = sessionVariablesService.GetExternalConnectionSessionVariableByNameAndFlow(placeHolder);

                            if (externalServiceVariable != null)
                            {
                                // Called with an empty parameter dictionary. Nothing is added for
                                // the placeholder when the call returns null or no rows.
                                var externalData = webService.GetWebServiceData(externalServiceVariable, new Dictionary<string, string>());
                                if (externalData != null && externalData.Rows.Count > 0)
                                {

                                    // Single throws unless exactly one connection parameter has
                                    // the value CODE and exactly one has Description. Their
                                    // parameter names select the response columns.
                                    var codeParameter = externalServiceVariable.ExternalConnectionParameter.Single(c => c.ParameterValue.Equals("CODE", StringComparison.InvariantCultureIgnoreCase));
                                    var descriptionParameter = externalServiceVariable.ExternalConnectionParameter.Single(c => c.ParameterValue.Equals("Description", StringComparison.InvariantCultureIgnoreCase));

                                    if (externalData.Columns.Contains(codeParameter.ParameterName) && externalData.Columns.Contains(descriptionParameter.ParameterName))
                                    {
                                        List<KeyValuePair<string, string>> data = new List<KeyValuePair<string, string>>();

                                        if (externalServiceVariable.IsDefaultValueListInPlugin != null)
                                        {
                                            if (externalServiceVariable.IsDefaultValueListInPlugin.Value)
                                            {
                                                // This entry has an empty key, and ReasonCodeCmbVM
                                                // preselects the first item, so the combo starts
                                                // with a selection that fails validation until the
                                                // user picks a code.
                                                data.Add(new KeyValuePair<string, string>(string.Empty, "--SELECT--"));
                                            }
                                        }

                                        foreach (var row in externalData.Rows.Cast<DataRow>())
                                        {
                                            var value = (row[codeParameter.ParameterName]).ToString().ToUpper(CultureInfo.InvariantCulture);
                                            var description = row[descriptionParameter.ParameterName].ToString().ToUpper(CultureInfo.InvariantCulture);

                                            // Rows with an empty description are skipped, as is
                                            // any row whose code or description already appears,
                                            // compared case-insensitively; the first occurrence
                                            // wins. Example: rows (A, LATE), (B, late), (A, OTHER)
                                            // leave only (A, LATE).
                                            if (!string.IsNullOrEmpty(description) && !data.Any(i => i.Key.Equals(value, StringComparison.InvariantCultureIgnoreCase)) && !data.Any(i => i.Value.Equals(description, StringComparison.InvariantCultureIgnoreCase)))
                                            {
                                                data.Add(new KeyValuePair<string, string>(value, description));
                                            }
                                        }

                                        reasonCodes.Add(new ReasonCodeCmbVM(new ReasonCodeModel(data) { Placeholder = placeHolder, Title = placeHolder }));
                                    }
                                    else
                                    {
                                        // In this case the placeholder gets no reason code.
                                        Trace.TraceWarning("Web service output parameters mismatch with the response");
                                    }

                                }
                            }
                        }

                        if (sessionVariableDataFromDB != null)
                        {
                            if (sessionVariableDataFromDB.Count > 0)
                            {
                                // Codes and descriptions are upper-cased with the invariant
                                // culture. Unlike the external path, database entries are neither
                                // filtered nor deduplicated.
                                reasonCodes.Add(new ReasonCodeCmbVM(new ReasonCodeModel(sessionVariableDataFromDB.Select(a => new KeyValuePair<string, string>(a.Code.ToUpperInvariant(), a.Description.ToUpperInvariant())).ToList()) { Placeholder = placeHolder, Title = placeHolder }));
                            }
                            else
                            {
                                // An empty database list still produces a combo, built from a
                                // ReasonCodeModel that is given no data list.
                                reasonCodes.Add(new ReasonCodeCmbVM(new ReasonCodeModel { Placeholder = placeHolder, Title = placeHolder }));
                            }
                        }
                    }
                }
            }

            return reasonCodes;
        }

        /// <summary>
        /// This function will convert a list of specific database entries to a list of airReasonCode
        /// </summary>
        private List<SessionVariableDetail> ConvertDBEntriesToAirReasonCode(long clientId, long reasonCodeId)
        {
            return new List<SessionVariableDetail>();
        }

        /// <summary>
        /// Creates value that should be entered in PNR Viewer
        /// </summary>
        /// <param name="entry"></param>
        /// <param name="filedFare"></param>
        /// <returns></returns>
        private List<string> ResolveEntry(string entry, OptionViewModel filedFare)
        {
            FareVariablesManager fareVariablesManager = new FareVariablesManager();
            List<string> commandList = new List<string>();
            IGeneralVariableResolverService variableResolverService = PnrAssistContainer.Instance.Resolve<IGeneralVariableResolverService>();

            // A null or empty entry gives an empty list. Substitution runs only when the entry
            // contains a percent sign, and always in this order: reason code values, then fare
            // variables from the filed fare and this option, then general variables.
            if (!string.IsNullOrEmpty(entry))
            {
                if (entry.Contains("%"))
                {
                    // replace all reason codes with the code from the model
                    foreach (ReasonCodeViewModel code in ReasonCodes)
                    {
                        // Each reason code's placeholder text is replaced by its current value,
                        // which for a combo is the selected key.
                        entry = entry.Replace(code.PlaceHolder, code.GetValue);
                    }

                    entry = fareVariablesManager.ReplaceFareVariables(entry, filedFare, this);

                    entry = variableResolverService.ResolveText(entry, null);
                }

                // An entry that still names quoted or filed fare segments after substitution is
                // expanded by GetSegmentsFormat into several commands; any other entry becomes a
                // single command.
                if (entry.Contains("QUOTED FARE.SEGMENTS%") || entry.Contains("FILED FARE.SEGMENTS%"))
                {
                    var segmentsEntries = fareVariablesManager.GetSegmentsFormat(entry, this, filedFare);
                    commandList.AddRange(segmentsEntries);
                }
                else
                {
                    commandList.Add(entry);
                }
            }

            return commandList;
        }
        #endregion

        /// <summary>
        /// Rebuilds from the same model and service, so the constructor runs again. Reason codes
        /// are fetched again, IsDocument and IsAddTripQ are recomputed from the policy, and user
        /// selections are not carried over.
        /// </summary>
        public object Clone()
        {
            return new OptionViewModel(optionModel, smartpointCoreService);
        }

        /// <summary>
        /// Perform document functionality
        /// </summary>
        public void DoDocument(OptionViewModel filedFare)
        {
            // The host defaults to Adb and switches to Gal only when the current terminal
            // connection is Elsavan. Entries for other hosts are skipped.
            int currentHost = (int)DocumentationLibrary.DataAccesLayer.Categories.Common.DocumentationHosts.Adb;

            if (UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.Gds == Gds.Elsavan)
            {
                currentHost = (int)DocumentationLibrary.DataAccesLayer.Categories.Common.DocumentationHosts.Gal;
            }

            // select command entries that applies to this host
            var commandPatterns = this.OptionModel.Policy.DocumentEntries.Where(e => e.Host == currentHost);

            // for each command entry resolve and send to PNR Viewer
            foreach (var entry in commandPatterns)
            {
                // Commands are sent in entry order and, within an entry, in the order ResolveEntry
                // returns them. The policy must be non-null when this runs.
                var pattern = entry.CommandPattern;
                var commands = this.ResolveEntry(pattern, filedFare);
                foreach (var command in commands)
                {
                    this.SendCommandToPnrViewer(command);
                }
            }
        }
        /// <summary>
        /// Sends a command to the PNR Viewer
        /// </summary>
        private void SendCommandToPnrViewer(string command)
        {
            // Every command goes through the shared CommandHelper instance with the same fixed
            // flags.
            CommandHelper.Instance.SendCommand(command, true, false, true, false);
        }
        /// <summary>
        /// Add trips to trip quote follow up
        /// </summary>
        public void SendToTripQuotes()
        {
            //Filter Collection to have IEnumerable<AirSegment>
            var relevantSegments = optionModel.Segments.OfType<AirSegment>().ToList();

            // Only air segments are passed on, and the same collection is used both for the search
            // conversion and for the shop option.
            var convertedSegments = new Collection<AirSegment>(relevantSegments);

            // The search criteria fall back to the policy's LowCostFareSearch when the option has
            // none. Passengers are passed in a new Collection.
            var airShopOption = new FlightShopOption(DocumentationHelper.ConvertToLowCostFareSearch(SearchObject ?? optionModel.Policy.LowCostFareSearch, convertedSegments, new Collection<Person>(optionModel.Passengers)), optionModel.AirFareQuote, null, convertedSegments, string.Empty, true);
            // Used only to supply the Book and Rebook commands placed in the plugin parameters
            // below.
            var shoppingOptionViewModel = new ShoppingOptionViewModel(airShopOption, false, false, false, 0, 1, false, false);

            var parameters = new Dictionary<string, object>
                {
                    { "ShopOption", airShopOption},
                    {
                        "BookActions",
                        new List<Tuple<string, ICommand>>
                        {
                            new Tuple<string, ICommand>("Book", shoppingOptionViewModel.BookCommand)
                        }
                    },
                    {
                        "RebookActions",
                        new List<Tuple<string, ICommand>>
                        {
                           new Tuple<string, ICommand> ("Rebook", shoppingOptionViewModel.RebookCommand)
                        }
                    },
                    {"ItineraryIndex",0}
                };

            // The shop option, its book and rebook actions and itinerary index 0 are passed under
            // string keys to the plugin command named here.
            CoreHelper.Instance.InvokePluginCommand("AddFlightShopOptionToWhislistCommand", parameters);
        }
    }
}
