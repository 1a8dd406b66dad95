using System;
using System.Globalization;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.PolicyGateway.Models.Highlighting;
using Fenvato.Smartpoint.Enterprise.Highlighting.Properties;

namespace Fenvato.Smartpoint.Enterprise.Highlighting.ViewModels
{
    /// <summary>
    /// View model for one result's policy markers: glyph strings and tooltips for the client,
    /// agency and traveller levels, plus flags the view binds to.
    /// </summary>
    public class PolicyIndicatorViewModel : SimpleViewModelBase
    {
        #region ViewModels

        #region BindableProperties

        private string clientRankRepresentation;
        /// <summary>
        /// Gets or sets the client rank representation.
        /// </summary>
        /// <value>
        /// The client rank representation.
        /// </value>
        public string ClientRankRepresentation
        {
            get { return clientRankRepresentation; }
            set { clientRankRepresentation = value; OnPropertyChanged("ClientRankRepresentation"); }
        }

        private string agencyRankRepresentation;
        /// <summary>
        /// Gets or sets the agency rank representation.
        /// </summary>
        /// <value>
        /// The agency rank representation.
        /// </value>
        public string AgencyRankRepresentation
        {
            get { return agencyRankRepresentation; }
            set { agencyRankRepresentation = value; OnPropertyChanged("AgencyRankRepresentation"); }
        }

        private string travellerRankRepresentation;
        /// <summary>
        /// Gets or sets the traveller rank representation.
        /// </summary>
        /// <value>
        /// The traveller rank representation.
        /// </value>
        public string TravellerRankRepresentation
        {
            get { return travellerRankRepresentation; }
            set { travellerRankRepresentation = value; OnPropertyChanged("TravellerRankRepresentation"); }
        }

        /// <summary>
        /// Holds a single icon-font glyph; the constructor sets it and nothing in this class
        /// changes it afterwards.
        /// </summary>
        private string superPreferredRepresentation;
        /// <summary>
        /// Gets or sets the super preferred representation.
        /// </summary>
        /// <value>
        /// The super preferred representation.
        /// </value>
        public string SuperPreferredRepresentation
        {
            get { return superPreferredRepresentation; }
            set { superPreferredRepresentation = value; OnPropertyChanged("SuperPreferredRepresentation"); }
        }

        private string clientPreferenceTooltip;
        /// <summary>
        /// Gets or sets the client preferencetooltip.
        /// </summary>
        /// <value>
        /// The client preferencetooltip.
        /// </value>
        public string ClientPreferenceTooltip
        {
            get { return clientPreferenceTooltip; }
            set
            {
                clientPreferenceTooltip = value;
                OnPropertyChanged("ClientPreferenceTooltip");
            }
        }

        private string agencyPreferenceTooltip;
        /// <summary>
        /// Gets or sets the agency preferencetooltip.
        /// </summary>
        /// <value>
        /// The agency preferencetooltip.
        /// </value>
        public string AgencyPreferenceTooltip
        {
            get { return agencyPreferenceTooltip; }
            set
            {
                agencyPreferenceTooltip = value;
                OnPropertyChanged("AgencyPreferenceTooltip");
            }
        }

        private string travellerPreferenceTooltip;
        /// <summary>
        /// Gets or sets the traveller preferencetooltip.
        /// </summary>
        /// <value>
        /// The traveller preferencetooltip.
        /// </value>
        public string TravellerPreferenceTooltip
        {
            get { return travellerPreferenceTooltip; }
            set
            {
                travellerPreferenceTooltip = value;
                OnPropertyChanged("TravellerPreferenceTooltip");
            }
        }

        /// <summary>
        /// Stays empty unless a caller sets it; this class never assigns it outside the
        /// constructor.
        /// </summary>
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

        private bool isMostPreferred;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is most preferred.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is most preferred; otherwise, <c>false</c>.
        /// </value>
        public bool IsMostPreferred
        {
            get { return isMostPreferred; }
            set { isMostPreferred = value; OnPropertyChanged("IsMostPreferred"); }
        }

        /// <summary>
        /// Starts true, so a new indicator is shown until a caller hides it.
        /// </summary>
        private bool isPolicyIndicatorVisible;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is policy indicator visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is policy indicator visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsPolicyIndicatorVisible
        {
            get { return isPolicyIndicatorVisible; }
            set { isPolicyIndicatorVisible = value; OnPropertyChanged("IsPolicyIndicatorVisible"); }
        }

        /// <summary>
        /// Only ever set to true, inside GetStatusUnicodeRepresentation, and never reset, so
        /// reloading the same instance with a non-ranked traveller leaves it true.
        /// </summary>
        private bool isTravellerPreferred;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is traveller preferred.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is traveller preferred; otherwise, <c>false</c>.
        /// </value>
        public bool IsTravellerPreferred 
        { 
            get { return isTravellerPreferred; } 
            set { isTravellerPreferred = value; OnPropertyChanged("IsTravellerPreferred"); } 
        }

        /// <summary>
        /// False only when the client rank is exactly 10, the rank that
        /// GetRankUnicodeRepresentation draws with a non-numeric glyph.
        /// </summary>
        private bool isClientNumericRank;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is client numeric rank.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is client numeric rank; otherwise, <c>false</c>.
        /// </value>
        public bool IsClientNumericRank
        {
            get { return isClientNumericRank; }
            set { isClientNumericRank = value; OnPropertyChanged("IsClientNumericRank"); }
        }

        private bool isAgencyNumericRank;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is agency numeric rank.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is agency numeric rank; otherwise, <c>false</c>.
        /// </value>
        public bool IsAgencyNumericRank
        {
            get { return isAgencyNumericRank; }
            set { isAgencyNumericRank = value; OnPropertyChanged("IsAgencyNumericRank"); }
        }

        #endregion

        #endregion

        #region Public

        /// <summary>
        /// Initializes a new instance of the <see cref="PolicyIndicatorViewModel"/> class.
        /// </summary>
        public PolicyIndicatorViewModel()
        {
            clientRankRepresentation = string.Empty;
            agencyRankRepresentation = string.Empty;
            travellerRankRepresentation = string.Empty;
            // Each representation property holds one private-use character, so it needs the view
            // to render it with the matching icon font.
            superPreferredRepresentation = '\uE947'.ToString(CultureInfo.InvariantCulture);
            clientPreferenceTooltip = string.Empty;
            agencyPreferenceTooltip = string.Empty;
            travellerPreferenceTooltip = string.Empty;
            lineIndent = string.Empty;
            isMostPreferred = false;
            isPolicyIndicatorVisible = true;
            isTravellerPreferred = false;
            isClientNumericRank = false;
            isAgencyNumericRank = false;
        }

        /// <summary>
        /// Loads the policy indicators.
        /// </summary>
        /// <param name="clientLevel">The client level.</param>
        /// <param name="agencyLevel">The agency level.</param>
        /// <param name="travellerLevel">The traveller level.</param>
        public void LoadPolicyIndicators(HighlightingRankingRuleModel clientLevel, HighlightingRankingRuleModel agencyLevel, HighlightingRankingRuleModel travellerLevel)
        {
            // Levels are set before tooltips; the two steps read the same inputs and do not depend
            // on each other's results. All three arguments must be non-null, as their members are
            // read without checks.
            SetRankingLevels(clientLevel, agencyLevel, travellerLevel);
            SetRankingTooltips(clientLevel, agencyLevel, travellerLevel);
        }

        #endregion

        #region Private

        /// <summary>
        /// Updates UI with Policy and Ranking status on Titles and Headers of each Rail/Air result column.
        /// </summary>
        /// <param name="clientLevel">The client policy and rank settings configured within Highlighting windows UI.</param>
        /// <param name="agencyLevel">The agency policy and rank settings configured within Highlighting windows UI.</param>
        /// <param name="travellerLevel">The traveller policy and rank settings configured within Highlighting windows UI.</param>
        private void SetRankingLevels(HighlightingRankingRuleModel clientLevel, HighlightingRankingRuleModel agencyLevel, HighlightingRankingRuleModel travellerLevel)
        {
            // A numeric rank glyph is used only when the status is Preferred; any other status gets a
            // status glyph instead.
            ClientRankRepresentation = 
                clientLevel.Status.Equals(RankingStatus.Preferred) ? 
                GetRankUnicodeRepresentation(clientLevel.Rank) 
                : GetStatusUnicodeRepresentation(clientLevel.Status);
            // This is based on Rank alone, whatever the status, so a non-ranked level with Rank 10
            // still reads as non-numeric.
            IsClientNumericRank = !clientLevel.Rank.Equals(10);
            AgencyRankRepresentation = 
                agencyLevel.Status.Equals(RankingStatus.Preferred) ? 
                GetRankUnicodeRepresentation(agencyLevel.Rank) 
                : GetStatusUnicodeRepresentation(agencyLevel.Status);
            IsAgencyNumericRank = !agencyLevel.Rank.Equals(10);
            // The traveller level never shows a numeric rank, only a status glyph. This call also
            // sets IsTravellerPreferred when the status is Preferred.
            TravellerRankRepresentation = GetStatusUnicodeRepresentation(travellerLevel.Status, isTravelerLevel: true);
            // Most preferred needs rank 1 at both client and agency, and a traveller status of
            // Preferred or Neutral. Any other traveller status blocks it even when both ranks are 1.
            IsMostPreferred = clientLevel.Status.Equals(RankingStatus.Preferred) 
                                && clientLevel.Rank.Equals(1)
                              && agencyLevel.Status.Equals(RankingStatus.Preferred) 
                                && agencyLevel.Rank.Equals(1)
                              && (travellerLevel.Status.Equals(RankingStatus.Preferred) 
                                || travellerLevel.Status.Equals(RankingStatus.Neutral));
        }

        /// <summary>
        /// Updates UI with tooltips encompassing Policy and Ranking rankings.
        /// </summary>
        /// <param name="clientLevel">The client.</param>
        /// <param name="agencyLevel">The agency.</param>
        /// <param name="travellerLevel">The traveller.</param>
        private void SetRankingTooltips(HighlightingRankingRuleModel clientLevel, HighlightingRankingRuleModel agencyLevel, HighlightingRankingRuleModel travellerLevel)
        {
            // The status is formatted through the enum's ToString, so the tooltip shows the enum
            // member name.
            ClientPreferenceTooltip = string.Format(NonLocalizableResources.POLICY_CLIENT_STATUS, clientLevel.Status);
            // A rank line is added only when the setting is on and the level is Preferred. For
            // example, Preferred with rank 3 adds a new line followed by POLICY_RANK with "3".
            if (Settings.Default.ShowRankTooltip)
            {
                if (clientLevel.Status.Equals(RankingStatus.Preferred))
                {
                    ClientPreferenceTooltip += Environment.NewLine;
                    ClientPreferenceTooltip += string.Format(NonLocalizableResources.POLICY_RANK, clientLevel.Rank.ToString(CultureInfo.InvariantCulture));
                }
            }

            // Argument {0} is the agency name from settings and {1} is the status. The
            // POLICY_AGENCY_STATUS text must contain {1} for the status to appear.
            AgencyPreferenceTooltip = string.Format(NonLocalizableResources.POLICY_AGENCY_STATUS, Settings.Default.AgencyName, agencyLevel.Status);
            if (Settings.Default.ShowRankTooltip)
            {
                if (agencyLevel.Status.Equals(RankingStatus.Preferred))
                {
                    AgencyPreferenceTooltip += Environment.NewLine;
                    AgencyPreferenceTooltip += string.Format(NonLocalizableResources.POLICY_RANK, agencyLevel.Rank.ToString(CultureInfo.InvariantCulture));
                }
            }
            // Traveller tooltips never include a rank line, which matches the status-only
            // traveller glyph.
            TravellerPreferenceTooltip = string.Format(NonLocalizableResources.POLICY_TRAVELLER_STATUS, travellerLevel.Status);
        }

        /// <summary>
        /// Prepares the right Unicode representation of the passed status within enum format.
        /// </summary>
        /// <param name="status">The status to be returned as Unicode representation.</param>
        /// <param name="isTravelerLevel">if set to <c>true</c> [is traveler level].</param>
        /// <returns>The Unicode representation for the status passed as character within a string format.</returns>
        private string GetStatusUnicodeRepresentation(RankingStatus status, bool isTravelerLevel = false)
        {
            // Preferred at traveller level reuses the glyph that GetRankUnicodeRepresentation gives
            // rank 10. Every status other than Preferred or NonPreferred shares the default glyph.
            switch (status)
            {
                case RankingStatus.Preferred:
                    if (isTravelerLevel)
                    {
                        IsTravellerPreferred = true;
                        return '\uE920'.ToString(CultureInfo.InvariantCulture);
                    }
                    return '\uE91E'.ToString(CultureInfo.InvariantCulture);
                case RankingStatus.NonPreferred:
                    return '\uE91D'.ToString(CultureInfo.InvariantCulture);
                default:
                    return '\uE91F'.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Prepares the right Unicode representation of the passed status within rank format.
        /// </summary>
        /// <param name="rank">The rank.</param>
        /// <returns>The Unicode representation for the rank passed as character within a string format.</returns>
        private string GetRankUnicodeRepresentation(int rank)
        {
            // Ranks 1 to 9 map to consecutive glyphs. Rank 10 shares the traveller-ranked glyph,
            // and any other value, such as 0 or 11, gets the status-default glyph.
            switch (rank)
            {
                case 1:
                    return '\uE914'.ToString(CultureInfo.InvariantCulture);
                case 2:
                    return '\uE915'.ToString(CultureInfo.InvariantCulture);
                case 3:
                    return '\uE916'.ToString(CultureInfo.InvariantCulture);
                case 4:
                    return '\uE917'.ToString(CultureInfo.InvariantCulture);
                case 5:
                    return '\uE918'.ToString(CultureInfo.InvariantCulture);
                case 6:
                    return '\uE919'.ToString(CultureInfo.InvariantCulture);
                case 7:
                    return '\uE91A'.ToString(CultureInfo.InvariantCulture);
                case 8:
                    return '\uE91B'.ToString(CultureInfo.InvariantCulture);
                case 9:
                    return '\uE91C'.ToString(CultureInfo.InvariantCulture);
                case 10:
                    return '\uE920'.ToString(CultureInfo.InvariantCulture);
                default:
                    return '\uE91F'.ToString(CultureInfo.InvariantCulture);
            }
        }

        #endregion
    }
}
