/*
 * Builds the display state for one invoice remark line of the current PNR. The constructor stores
 * the remark and screen, fills the category lookup, derives the category label, rewrites the
 * remark text for the active GDS, and sets the number or first-line prefix together with its
 * visibility flags. The order matters: InvoiceLine must be set before anything reads it, and
 * CategoryDictionary must exist before FormatCategory uses it. Both commands open the booking file
 * remarks window on the invoice remarks choice, so the first line and the numbered lines lead to
 * the same place.
 */
using System.Windows.Input;

using System;
using System.Collections.Generic;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData;
using System.Globalization;

namespace Fenvato.Smartpoint.Controls.Pnr.ViewModels
{
    /// <summary>
    /// Summary description for PnrInvoiceRemarkLineVM.
    /// </summary>
    public class PnrInvoiceRemarkLineVM : SimpleViewModelBase
    {
        /// <summary>
        /// PNR Invoice Remark Line View Model constructor
        /// </summary>
        /// <param name="screen">Current Pnr screen</param>
        /// <param name="invoiceLine">Invoice remark line</param>
        public PnrInvoiceRemarkLineVM(CurrentPnrScreenVM screen, BookingFileRemark invoiceLine)
        {
            // Assigned first because FormatCategory, the text processing below and
            // FormatInformation all read InvoiceLine; a null invoiceLine makes the first of these
            // throw.
            InvoiceLine = invoiceLine;
            Screen = screen;
            // Must run before FormatCategory on the next step, which indexes CategoryDictionary;
            // swapping the two would dereference a null dictionary.
            InitializeCategoryDictionary();

            // Category ends up as either the mapped label followed by the
            // open-parenthesis-with-space resource, or an empty string when there is no category
            // or no mapping.
            Category = FormatCategory();
            // Elsavan prefers to no display the @ symbol of the text
            if (!string.IsNullOrEmpty(InvoiceLine.Text))
            {
                // The rewrite works on a local copy and only the result goes to InvoiceText, so
                // InvoiceLine.Text itself keeps its original characters.
                string processText = InvoiceLine.Text;
                // The GDS check comes first, so on Elsavan the @ is always replaced by a period.
                // The Apollo special character mode only applies when the GDS is not Elsavan.
                if (UIHelper.Instance.CurrentTEControl.Gds == Gds.Elsavan)
                {
                    // Every '@' becomes '.', character by character, so an address-like remark
                    // shows dots only on this GDS.
                    processText = processText.Replace('@', '.');
                }
                else if (UIHelper.Instance.CurrentTEControl.IsApolloSpecialCharactersModeEnabled)
                {
                    // Runs only when the GDS is not Elsavan and the terminal has Apollo special
                    // character mode on; every occurrence of the period symbol resource is swapped
                    // for the quote symbol resource.
                    processText = processText.Replace(NonLocalizableResources.SIMBOL_PERIOD, NonLocalizableResources.SIMBOL_QUOTE);
                }

                InvoiceText = processText;
            }
            else
            {
                // Null and empty remark text both end as an empty string, so the bound text is
                // never null.
                InvoiceText = string.Empty;
            }

            // Reads InvoiceLine.Number and the active terminal GDS, so it has to run after
            // InvoiceLine is set.
            FormatInformation();
            // Both commands call the same window with the same choice; they exist separately so
            // the first-line run and the numbered run can each bind their own command.
            FirstCommand = new RelayCommand(FirstButtonDownCommand);
            NoFirstCommand = new RelayCommand(NoFirstButtonDownCommand);
        }

        /// <summary>
        /// Gets or sets  FirstCommand
        /// </summary>
        public ICommand FirstCommand { get; set; }

        /// <summary>
        /// Gets or sets  NoFirstCommand
        /// </summary>
        public ICommand NoFirstCommand { get; set; }

        /// <summary>
        /// Gets or sets the categories dictionary
        /// </summary>
        public Dictionary<string, string> CategoryDictionary { get; set; }

        /// <summary>
        /// Gets info associated with the current Pnr
        /// </summary>
        public CurrentPnrScreenVM Screen { get; private set; }

        /// <summary>
        /// Gets InvoiceLine Object
        /// </summary>
        public BookingFileRemark InvoiceLine { get; private set; }

        #region Bound Data Attributes

        #region Text

        /// <summary>
        /// Backing field for FirstSmartRunBoundText attribute
        /// </summary>
        private string firstSmartRunBoundText;

        /// <summary>
        /// Gets or sets FirstSmartRunBoundText attribute
        /// </summary>
        public string FirstSmartRunBoundText
        {
            get
            {
                return firstSmartRunBoundText;
            }
            set
            {
                firstSmartRunBoundText = value;
                // Raises the change notification under the name held in the resource, so the view
                // refreshes when FormatInformation sets this after construction.
                OnPropertyChanged(NonLocalizableResources.FirstSmartRunBoundTextProperty);
            }
        }

        /// <summary>
        /// Backing field for NoFirstSmartRunPadLeft attribute
        /// </summary>
        private int noFirstSmartRunPadLeft;

        /// <summary>
        /// Gets or sets NoFirstSmartRunPadLeft attribute
        /// </summary>
        public int NoFirstSmartRunPadLeft
        {
            get
            {
                return noFirstSmartRunPadLeft;
            }
            set
            {
                noFirstSmartRunPadLeft = value;
                // The left padding set here is 3 for numbered lines; it is never set for the first
                // line, so it stays at its default of 0 there.
                OnPropertyChanged(NonLocalizableResources.NoFirstSmartRunPadLeftProperty);
            }
        }

        /// <summary>
        /// Backing field for NoFirstSmartRunBoundText attribute
        /// </summary>
        private string noFirstSmartRunBoundText;

        /// <summary>
        /// Gets or sets NoFirstSmartRunBoundText attribute
        /// </summary>
        public string NoFirstSmartRunBoundText
        {
            get
            {
                return noFirstSmartRunBoundText;
            }
            set
            {
                noFirstSmartRunBoundText = value;
                OnPropertyChanged(NonLocalizableResources.NoFirstSmartRunBoundTextProperty);
            }
        }

        #endregion Text

        #region Visibility

        /// <summary>
        /// Backing field for FirstVisible attribute
        /// </summary>
        private bool firstVisible;

        /// <summary>
        /// Gets or sets FirstVisible attribute
        /// </summary>
        public bool FirstVisible
        {
            get
            {
                return firstVisible;
            }
            set
            {
                firstVisible = value;
                // FirstVisible and DashVisible are always set together and are always the opposite
                // of NoFirstVisible and DotVisible, so exactly one prefix style shows.
                OnPropertyChanged(NonLocalizableResources.FirstVisibleProperty);
            }
        }

        /// <summary>
        /// Backing field for DashVisible attribute
        /// </summary>
        private bool dashVisible;

        /// <summary>
        /// Gets or sets DashVisible attribute
        /// </summary>
        public bool DashVisible
        {
            get
            {
                return dashVisible;
            }
            set
            {
                dashVisible = value;
                OnPropertyChanged(NonLocalizableResources.DashVisibleProperty);
            }
        }

        /// <summary>
        /// Backing field for NoFirstVisible attribute
        /// </summary>
        private bool noFirstVisible;

        /// <summary>
        /// Gets or sets NoFirstVisible attribute
        /// </summary>
        public bool NoFirstVisible
        {
            get
            {
                return noFirstVisible;
            }
            set
            {
                noFirstVisible = value;
                OnPropertyChanged(NonLocalizableResources.NoFirstVisibleProperty);
            }
        }

        /// <summary>
        /// Backing field for DotVisible attribute
        /// </summary>
        private bool dotVisible;

        /// <summary>
        /// Gets or sets DotVisible attribute
        /// </summary>
        public bool DotVisible
        {
            get
            {
                return dotVisible;
            }
            set
            {
                dotVisible = value;
                OnPropertyChanged(NonLocalizableResources.DotVisibleProperty);
            }
        }

        #endregion Visibility

        #endregion Bound Data Attributes

        /// <summary>
        /// Gets Category attribute
        /// </summary>
        public string Category { get; private set; }

        /// <summary>
        /// Gets InvoiceText attribute
        /// </summary>
        public string InvoiceText { get; private set; }

        #region Methods

        /// <summary>
        /// Initialize the categories dictionary
        /// </summary>
        private void InitializeCategoryDictionary()
        {
            // Keys are compared case-sensitively, and several keys share a value; for example the
            // GenericTwelve key maps to the same label as GenericTwo, and GenericTwentyOne to the
            // same label as GenericSeven. The collection initializer adds entries one at a time,
            // so if two key resources ever held the same string the constructor would throw. The
            // empty-string key maps to an empty label, which makes an empty category produce no
            // label.
            CategoryDictionary = new Dictionary<string, string>()
            {
                { NonLocalizableResources.PnrInvoiceRemarkCategoryGenericPrefix, NonLocalizableResources.PnrInvoiceRemarkCategoryGenericPrefix },

                { NonLocalizableResources.PnrInvoiceRemarkCategoryGenericData, NonLocalizableResources.PnrInvoiceRemarkCategoryGenericPrefix },
                { NonLocalizableResources.PnrInvoiceRemarkCategoryGenericRulesData, NonLocalizableResources.PnrInvoiceRemarkCategoryGenericInvoiceData },
                { NonLocalizableResources.PnrInvoiceRemarkCategoryGenericTwo, NonLocalizableResources.PnrInvoiceRemarkCategoryGenericTwoInvoice },
                { NonLocalizableResources.PnrInvoiceRemarkCategoryGenericThree, NonLocalizableResources.PnrInvoiceRemarkCategoryGenericThreeInvoice },
                { NonLocalizableResources.PnrInvoiceRemarkCategoryGenericFour, NonLocalizableResources.PnrInvoiceRemarkCategoryGenericFourInvoice },
                { NonLocalizableResources.PnrInvoiceRemarkCategoryGenericFive, NonLocalizableResources.PnrInvoiceRemarkCategoryGenericRulesInvoice },
                { NonLocalizableResources.PnrInvoiceRemarkCategoryGenericSix, NonLocalizableResources.PnrInvoiceRemarkCategoryGenericSixInvoice },
                { NonLocalizableResources.PnrInvoiceRemarkCategoryGenericSeven, NonLocalizableResources.PnrInvoiceRemarkCategoryGenericSevenInvoice },

                { NonLocalizableResources.PnrInvoiceRemarkCategoryGenericPartialInvocie, NonLocalizableResources.PnrInvoiceRemarkCategoryGenericPartialInvocieResult },
                { NonLocalizableResources.PnrInvoiceRemarkCategoryGenericTaxOnBooking, NonLocalizableResources.PnrInvoiceRemarkCategoryGenericTaxDescription },
                { NonLocalizableResources.PnrInvoiceRemarkCategoryGenericTen, NonLocalizableResources.PnrInvoiceRemarkCategoryGenericTenInvoice },
                { NonLocalizableResources.PnrInvoiceRemarkCategoryGenericEleven, NonLocalizableResources.PnrInvoiceRemarkCategoryGenericEleven },
                { NonLocalizableResources.PnrInvoiceRemarkCategoryGenericTwelve, NonLocalizableResources.PnrInvoiceRemarkCategoryGenericTwoInvoice },
                { NonLocalizableResources.PnrInvoiceRemarkCategoryGenericThirteen, NonLocalizableResources.PnrInvoiceRemarkCategoryGenericThirteenInvoice },
                { NonLocalizableResources.PnrInvoiceRemarkCategoryGenericFourteen, NonLocalizableResources.PnrInvoiceRemarkCategoryGenericFourteenInvoice },
                { NonLocalizableResources.PnrInvoiceRemarkCategoryGenericFifteen, NonLocalizableResources.PnrInvoiceRemarkCategoryGenericFifteenInvoice },
                { NonLocalizableResources.PnrInvoiceRemarkCategoryGenericTwenty, NonLocalizableResources.PnrInvoiceRemarkCategoryGenericTwentyInvoice },
                { NonLocalizableResources.PnrInvoiceRemarkCategoryGenericTwentyOne, NonLocalizableResources.PnrInvoiceRemarkCategoryGenericSevenInvoice },
                { NonLocalizableResources.PnrInvoiceRemarkCategoryGenericTwentyTwo, NonLocalizableResources.PnrInvoiceRemarkCategoryGenericTwentyTwoInvoice },
                { NonLocalizableResources.PnrInvoiceRemarkCategoryGenericTwentyThree, NonLocalizableResources.PnrInvoiceRemarkCategoryGenericTwentyThreeInvoice },
                { NonLocalizableResources.PnrInvoiceRemarkCategoryGenericTwentyFour, NonLocalizableResources.PnrInvoiceRemarkCategoryGenericTwentyFourInvoice },
                { NonLocalizableResources.PnrInvoiceRemarkCategoryGenericTwentyfive, NonLocalizableResources.PnrInvoiceRemarkCategoryGenericTwentyfiveInvoice },
                { NonLocalizableResources.PnrInvoiceRemarkCategoryGenericTwentySix, NonLocalizableResources.PnrInvoiceRemarkCategoryGenericTwentySixInvoice },
                { NonLocalizableResources.PnrInvoiceRemarkCategoryGenericTwentySeven, NonLocalizableResources.PnrInvoiceRemarkCategoryGenericTwentySevenInvoice },
                { NonLocalizableResources.PnrInvoiceRemarkCategoryGenericTwentyEight, NonLocalizableResources.PnrInvoiceRemarkCategoryGenericTwentyEightInvoice },
                { NonLocalizableResources.PnrInvoiceRemarkCategoryGenericTwentyNine, NonLocalizableResources.PnrInvoiceRemarkCategoryGenericTwentyNineInvoice },

                { string.Empty, string.Empty }
            };
        }

        /// <summary>
        /// Format and give the Number a text based on the error number
        /// </summary>
        private void FormatInformation()
        {
            // Any number other than 1, including 0 or a negative value, takes the numbered style;
            // for example Number 4 shows "4" padded by 3, followed by the dot, with the dash and
            // first-line word hidden.
            if (InvoiceLine.Number != 1)
            {
                NoFirstSmartRunPadLeft = 3;
                NoFirstSmartRunBoundText = InvoiceLine.Number.ToString(CultureInfo.InvariantCulture);
                FirstVisible = false;
                DashVisible = false;
                NoFirstVisible = true;
                DotVisible = true;
            }
            else
            {
                string firstSmartRunBoundTextValue;
                if (UIHelper.Instance.CurrentTEControl.Gds.Equals(Gds.Sabre))
                {
                    firstSmartRunBoundTextValue = NonLocalizableResources.IT;
                }
                else
                {
                    firstSmartRunBoundTextValue = NonLocalizableResources.TST;
                }

                // The dash shown after this word takes the place that the dot takes on numbered
                // lines.
                FirstSmartRunBoundText = firstSmartRunBoundTextValue;
                FirstVisible = true;
                DashVisible = true;
                NoFirstVisible = false;
                DotVisible = false;
            }
        }

        /// <summary>
        /// Get the invoice remark line
        /// </summary>
        /// <returns>Trimmed or empty string</returns>
        private string FormatCategory()
        {
            // Stays empty when the category has no entry in the dictionary, so an unknown category
            // gives an empty label rather than an error.
            string text = string.Empty;
            if (InvoiceLine.Category != null)
            {
                // The membership test uses the category exactly as stored, while the lookup on the
                // next line uses its invariant upper-case form; the two agree whenever the stored
                // category is already upper case.
                if (CategoryDictionary.ContainsKey(InvoiceLine.Category))
                {
                    // For example, a category equal to the GenericTwo key yields the
                    // GenericTwoInvoice label, which then gets the parenthesis suffix below.
                    text = CategoryDictionary[InvoiceLine.Category.ToUpper(CultureInfo.InvariantCulture)];
                }

                // The suffix is added only to a non-empty label, so the empty-key entry and
                // unmapped categories leave Category empty with no stray parenthesis.
                if (!string.IsNullOrEmpty(text))
                {
                    text += NonLocalizableResources.OpenParenthesisWithSpace;
                }

                return text;
            }
            else
            {
                // A null category skips the lookup entirely and gives an empty label.
                return string.Empty;
            }
        }

        /// <summary>
        /// Launch a button down event
        /// </summary>
        /// <param name="sender">Not Used</param>
        private void FirstButtonDownCommand(object sender)
        {
            // Opens the remarks window preset to invoice remarks; the selected line itself is not
            // passed along.
            CreateBookingFileRemarkWindow.BookingFileRemarksWindow((int)BookingFileRemarkDataChoices.InvoiceRemarks);
        }

        /// <summary>
        /// Launch a button down event
        /// </summary>
        /// <param name="sender">Not Used</param>
        private void NoFirstButtonDownCommand(object sender)
        {
            // Identical to the first-line handler, so clicking any numbered line opens the same
            // invoice remarks view.
            CreateBookingFileRemarkWindow.BookingFileRemarksWindow((int)BookingFileRemarkDataChoices.InvoiceRemarks);
        }
        #endregion
    }
}
