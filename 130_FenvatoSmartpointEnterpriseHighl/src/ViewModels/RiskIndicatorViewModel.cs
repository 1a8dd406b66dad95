using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.PolicyGateway.Models.Highlighting;
using Fenvato.Smartpoint.Enterprise.Highlighting.Properties;

namespace Fenvato.Smartpoint.Enterprise.Highlighting.ViewModels
{
    /// <summary>
    /// View model for one result's risk marker: a caption, a symbol and the joined messages of the
    /// matched warning rules.
    /// </summary>
    public class RiskIndicatorViewModel : SimpleViewModelBase
    {
        #region Attributes

        private WarningStatus riskStatus;
        /// <summary>
        /// Gets or sets the status of the risk.
        /// </summary>
        /// <value>
        /// The status of the risk.
        /// </value>
        public WarningStatus RiskStatus
        {
            get { return riskStatus; }
            set { riskStatus = value; OnPropertyChanged("RiskStatus"); }
        }

        private string riskAdvice;
        /// <summary>
        /// Gets or sets the risk advice.
        /// </summary>
        /// <value>
        /// The risk advice.
        /// </value>
        public string RiskAdvice
        {
            get { return riskAdvice; }
            set { riskAdvice = value; OnPropertyChanged("RiskAdvice"); }
        }

        private string riskCaption;
        /// <summary>
        /// Gets or sets the risk caption.
        /// </summary>
        /// <value>
        /// The risk caption.
        /// </value>
        public string RiskCaption
        {
            get { return riskCaption; }
            set { riskCaption = value; OnPropertyChanged("RiskCaption"); }
        }
        
        private string riskSymbolRepresentation;
        /// <summary>
        /// Gets or sets the risk symbol representation.
        /// </summary>
        /// <value>
        /// The risk symbol representation.
        /// </value>
        public string RiskSymbolRepresentation
        {
            get { return riskSymbolRepresentation; }
            set { riskSymbolRepresentation = value; OnPropertyChanged("RiskSymbolRepresentation"); }
        }

        private string lineIndent;
        /// <summary>
        /// Gets or sets the line indent.
        /// </summary>
        /// <value>
        /// The line indent.
        /// </value>
        public string LineIndent
        {
            get { return lineIndent; }
            set { lineIndent = value; OnPropertyChanged("LineIndent"); }
        }

        /// <summary>
        /// Starts true; this class never hides it on its own, even when there are no risks.
        /// </summary>
        private bool isRiskIndicatorVisible;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is risk indicator visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is risk indicator visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsRiskIndicatorVisible
        {
            get { return isRiskIndicatorVisible; }
            set { isRiskIndicatorVisible = value; OnPropertyChanged("IsRiskIndicatorVisible"); }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RiskIndicatorViewModel"/> class.
        /// </summary>
        public RiskIndicatorViewModel()
        {
            riskAdvice = string.Empty;
            riskCaption = string.Empty;
            lineIndent = string.Empty;
            riskSymbolRepresentation = string.Empty;
            isRiskIndicatorVisible = true;
        }

        #endregion

        #region Public

        /// <summary>
        /// Loads the risk indicator.
        /// </summary>
        /// <param name="risksRelated">The risks related matched within Highlighting windows UI configuration.</param>
        public void LoadRiskIndicator(List<HighlightingWarningRuleModel> risksRelated)
        {
            // One Prohibited entry makes the whole indicator Prohibited; otherwise it is Risk. An
            // empty list also gives Risk with empty advice, and a null list throws.
            RiskStatus = risksRelated.Exists(r => r.Status == WarningStatus.Prohibited) ? WarningStatus.Prohibited : WarningStatus.Risk;
            RiskCaption = RiskStatus == WarningStatus.Risk
                          ? NonLocalizableResources.RISK_RISKS_CAPTION.ToUpper(CultureInfo.InvariantCulture)
                          : NonLocalizableResources.RISK_PROHIBITED_CAPTION.ToUpper(CultureInfo.InvariantCulture);
            // Messages keep the list's order, one per line, with no de-duplication.
            RiskAdvice = string.Join(Environment.NewLine, risksRelated.Select(r => r.Message));
            RiskSymbolRepresentation = RiskStatus == WarningStatus.Risk
                        ? '\uE901'.ToString(CultureInfo.InvariantCulture)
                        : '\uE96B'.ToString(CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
