/*
 * A WPF user control that collects either visa or redress document details for one passenger. It
 * picks between two content grids by DocoType: "REDRESS" in any case selects redress, and any
 * other value selects visa. On load it sets its width from UIHelper.ScreenWidth, applies the
 * checkbox state, binds language text and fills the active section's combos, then presets the
 * infant combos. Its height is kept at TopStack plus the active section's height. ValidateForm
 * checks the active section's mandatory fields, and GenerateHostCommand fills a mapped template
 * from the passenger number and the control values.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;

namespace Fenvato.APISManager.Controls
{
    /// <summary>
    /// Interaction logic for SSRDoco.xaml
    /// </summary>
    public partial class SSRDoco : UserControl
    {
        /////////////////////////////////////////////
        // class level variables used as class properties
        /////////////////////////////////////////////
        string docoType = "Visa";
        /// <summary>
        /// Read again by every height, grid, validation and command call, so changing it after load
        /// switches sections. The combos are filled only for the section named when
        /// ReBindResourceBundles runs.
        /// </summary>
        public string DocoType
        {
            get { return docoType; }
            set { docoType = value; }
        }

        string passengerNumber = "1";
        /// <summary>
        /// Put after "P" in place of the "[PassengerNumer]" token of the command template, so "2"
        /// becomes "P2".
        /// </summary>
        public string PassengerNumber
        {
            get { return passengerNumber; }
            set { passengerNumber = value; }
        }

        string passengerType = "ADT";
        /// <summary>
        /// Only "INFANT", in any case, has an effect: it presets both infant combos to "I".
        /// </summary>
        public string PassengerType
        {
            get { return passengerType; }
            set { passengerType = value; }
        }
        /// <summary>
        /// While the checkbox is ticked, forces the visible grid to match DocoType first, so the
        /// height returned belongs to the section actually shown. Redress reads only its first row
        /// because that grid has a single row.
        /// </summary>
        public double DocoTypeHeight
        {
            get
            {
                if (SSRDOCOCheck.IsChecked == true)
                {
                    AdjustScreen();
                }
                if (DocoType.ToUpper().Equals("REDRESS"))
                {
                    return DocoContentRedressGrid.RowDefinitions[0].ActualHeight;
                }
                else
                {
                    return DocoContentGrid.ActualHeight;
                }
            }
        }
        /// <summary>
        /// Used by the checkbox handler to show or collapse whichever section DocoType names.
        /// </summary>
        public Grid SelectedGrid()
        {
            if (DocoType.ToUpper().Equals("REDRESS"))
            {
                return DocoContentRedressGrid;
            }
            else
            {
                return DocoContentGrid;
            }
        }
        #region Constructor and Setup Methods

        /// <summary>
        /// Shows one grid and header pair and collapses the other, so at most one section is
        /// visible. It is called only through the DocoTypeHeight getter while the box is checked.
        /// </summary>
        private void AdjustScreen()
        {

            if (DocoType.ToUpper().Equals("REDRESS"))
            {
                DocoContentRedressGrid.Visibility = Visibility.Visible;
                DocoContentGrid.Visibility = Visibility.Collapsed;

                RedressHeaderBlock.Visibility = Visibility.Visible;
                VisaHeaderBlock.Visibility = Visibility.Collapsed;
            }
            else
            {
                DocoContentGrid.Visibility = Visibility.Visible;
                DocoContentRedressGrid.Visibility = Visibility.Collapsed;

                VisaHeaderBlock.Visibility = Visibility.Visible;
                RedressHeaderBlock.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Class constructor
        /// </summary>
        public SSRDoco()
        {
            InitializeComponent();
            // Only the visa grid's size changes are hooked here, so a resize of that grid
            // recomputes the control's height.
            DocoContentGrid.SizeChanged += new SizeChangedEventHandler(DocoContentGrid_SizeChanged);
        }

        private void DocoContentGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Reading DocoTypeHeight can also call AdjustScreen. For example, a TopStack of 30 and
            // a grid of 200 give a Height of 230.
            this.Height = TopStack.ActualHeight + DocoTypeHeight;
        }
        /// <summary>
        /// Method runs after loading
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {           
            //to set with according to Main UI width
            this.Width = UIHelper.ScreenWidth - 100;
            // Called with null arguments, which the handler does not read, so the current check
            // state sets visibility and height before resources are bound.
            SSRDOCOCheck_Checked(null, null);
            ReBindResourceBundles();
            // Runs after ReBindResourceBundles has filled the combos, so the preset applies to the
            // lists just loaded.
            PrePopulateData();
        }
        private void PrePopulateData()
        {
            //DOCOType( I, empty )
            InfantCombo.SelectedValue = PassengerType.ToUpper().Equals("INFANT") ? "I" : string.Empty;
            InfantRedressCombo.SelectedValue = PassengerType.ToUpper().Equals("INFANT") ? "I" : string.Empty;

        }
        private void SetupCombos()
        {
            // Only the active section's two combos get item lists.
            if (DocoType.ToUpper().Equals("REDRESS"))
            {
                PopulateCombo("ALL_INFANT", InfantRedressCombo);
                PopulateCombo("DOCOREDRESS_DOCTYPE", DOCTypeRedressCombo);
            }
            else
            {
                PopulateCombo("ALL_INFANT", InfantCombo);
                PopulateCombo("DOCOVISA_DOCTYPE", DOCTypeCombo);
            }
        }
        private void PopulateCombo(string listName, ComboBox targetCombo)
        {
            // Keeps the previous selected index, or 0 when nothing was selected, so rebinding for
            // another language keeps the user's choice by position. ListName is upper-cased before
            // the compare, so listName must already be upper case. If no list matches,
            // FirstOrDefault returns null and reading ChoiceItems throws a NullReferenceException.
            int selIndex = targetCombo.SelectedIndex < 0 ? 0 : targetCombo.SelectedIndex;
            targetCombo.DisplayMemberPath = "ItemValue";
            // The ItemName values are what ValidateForm and the selection handlers compare, such
            // as "V", "R" and "I".
            targetCombo.SelectedValuePath = "ItemName";
            targetCombo.ItemsSource = APISLanguages.ApisCurrentChoiceLists.Where(s => s.ListName.ToUpper().Equals(listName)).FirstOrDefault().ChoiceItems;
            targetCombo.SelectedIndex = selIndex;
        }
        #endregion

        #region UserControl Events
        /// <summary>
        /// Hides or Shows the Control Panel on checkbox check
        /// </summary>
        public void SSRDOCOCheck_Checked(object sender, RoutedEventArgs e)
        {
            // IsChecked.Value throws if the checkbox is ever in its indeterminate, null state.
            // When checked, the height includes the section; when unchecked, it is TopStack alone.
            if (SSRDOCOCheck.IsChecked.Value)
            {
                SelectedGrid().Visibility = Visibility.Visible;
                this.Height = TopStack.ActualHeight + DocoTypeHeight;
            }
            else
            {
                SelectedGrid().Visibility = Visibility.Collapsed;                
                this.Height = TopStack.ActualHeight;
            }

        }
        public string GenerateHostCommand()
        {
            string hostcommand = string.Empty;
            if (DocoType.ToUpper().Equals("REDRESS"))
            {
                // The two branches differ only in the mapping key. BuildCommand then replaces
                // [Carrier] and each [ControlName] token with that control's text or combo value.
                // An empty "[!Name]" token is removed together with the "/" before it.
                hostcommand = ApisSettings.Mappings["SSRDOCO_REDRESS"].ToString();
                hostcommand = hostcommand.Replace("[PassengerNumer]", "P" + PassengerNumber);
                hostcommand = UIHelper.BuildCommand(hostcommand, this);
            }
            else
            {
                hostcommand = ApisSettings.Mappings["SSRDOCO_VISA"].ToString();
                hostcommand = hostcommand.Replace("[PassengerNumer]", "P" + PassengerNumber);
                hostcommand = UIHelper.BuildCommand(hostcommand, this);
            }
            return hostcommand;
        }
        public bool ValidateForm()
        {
            if (DocoType.ToUpper().Equals("REDRESS"))
            {
                // Needs a selected value: a null SelectedValue would throw here. PopulateCombo
                // normally selects index 0.
                if (DOCTypeRedressCombo.SelectedValue.Equals("R"))
                {
                    if (RedressNumberBox.Text.Equals(string.Empty))
                    {
                        // Checks stop at the first empty field. The localized message is shown,
                        // that box gets focus, and the method returns false.
                        MessageBox.Show(UIHelper.ShowMessage("REDRESS_NUM_MANDATORY"), "Fenvato.APISManager");
                        RedressNumberBox.Focus();
                        return false;
                    }
                    if (CountryVisaApplicableRedressBox.Text.Equals(string.Empty))
                    {
                        MessageBox.Show(UIHelper.ShowMessage("COUNTRY_REDRESS_APPLICABLE_MANDATORY"), "Fenvato.APISManager");
                        CountryVisaApplicableRedressBox.Focus();
                        return false;
                    }
                }
            }
            else
            {
                // A visa type "V" needs all four visa fields, in the order written.
                if (DOCTypeCombo.SelectedValue.Equals("V"))
                {
                    if (VisaNumberBox.Text.Equals(string.Empty))
                    {
                        MessageBox.Show(UIHelper.ShowMessage("VISA_NUM_MANDATORY"), "Fenvato.APISManager");
                        VisaNumberBox.Focus();
                        return false;
                    }
                    if (PlaceOfIssueBox.Text.Equals(string.Empty))
                    {
                        MessageBox.Show(UIHelper.ShowMessage("PLACE_OF_ISSUE_MANDATORY"), "Fenvato.APISManager");
                        PlaceOfIssueBox.Focus();
                        return false;
                    }
                    if (IssueDateBox.Text.Equals(string.Empty))
                    {
                        MessageBox.Show(UIHelper.ShowMessage("ISSUE_DATE_MANDATORY"), "Fenvato.APISManager");
                        IssueDateBox.Focus();
                        return false;
                    }
                    if (CountryVisaApplicableBox.Text.Equals(string.Empty))
                    {
                        MessageBox.Show(UIHelper.ShowMessage("COUNTRY_VISA_APPLICABLE_MANDATORY"), "Fenvato.APISManager");
                        CountryVisaApplicableBox.Focus();
                        return false;
                    }
                }
                else
                {
                    // Any doc type other than "V" requires only the place of birth.
                    if (PlaceOfBirthBox.Text.Equals(string.Empty))
                    {
                        MessageBox.Show(UIHelper.ShowMessage("PLACE_OF_BIRTH_CONDITIONAL_MANDATORY"), "Fenvato.APISManager");
                        PlaceOfBirthBox.Focus();
                        return false;
                    }
                }
            }

            return true;
        }
        #endregion

         #region Control ReBind
        /// <summary>
        /// Rebinds this register to the latest language resource
        /// </summary>
        public void ReBindResourceBundles()
        {
            // Public so a caller can rebind after a language change. SetupCombos refills the lists
            // while keeping each selected index.
            UIHelper.BindWPFUserControlToResources(this);
            SetupCombos();
        }
 
        #endregion

        #region Keyboard Lost Focus
        private void CountryVisaApplicableBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // An unknown code shows a message and clears the box; a known one is upper-cased. The
            // sender must be a TextBox.
            UIHelper.CountryLostKeyboardFocus((TextBox)sender);                    
        }
        private void IssueDateBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Accepts a date such as "28AUG10", with a day from 1 to 31, and upper-cases it. Any
            // other text is cleared after a message.
            UIHelper.DateLostKeyboardFocus((TextBox)sender);
        }
        private void DOCTypeCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignored until the control is loaded or while no value is selected.
            if (this.IsLoaded && DOCTypeCombo.SelectedValue != null)
            {
                if (DOCTypeCombo.SelectedValue.ToString().Equals("V"))
                {
                    VisaNumberBox.IsEnabled =
                        PlaceOfIssueBox.IsEnabled = IssueDateBox.IsEnabled =
                        CountryVisaApplicableBox.IsEnabled = true;
                }
                else
                {
                    // Disabling and clearing the four visa fields leaves them empty, so
                    // BuildCommand drops their tokens from the host command.
                    VisaNumberBox.IsEnabled =
                        PlaceOfIssueBox.IsEnabled = IssueDateBox.IsEnabled =
                        CountryVisaApplicableBox.IsEnabled = false;
                    VisaNumberBox.Text =
                        PlaceOfIssueBox.Text = IssueDateBox.Text =
                        CountryVisaApplicableBox.Text = string.Empty;
                }
            }

        }
        private void DOCTypeRedressCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {            
            if (this.IsLoaded && DOCTypeRedressCombo.SelectedValue != null)
            {
                // Any type other than "R" clears and disables both redress fields, which also
                // empties their command tokens.
                if (DOCTypeRedressCombo.SelectedValue.ToString().Equals("R"))
                {
                    RedressNumberBox.IsEnabled =
                        CountryVisaApplicableRedressBox.IsEnabled = true;
                }
                else
                {
                    RedressNumberBox.IsEnabled =
                        CountryVisaApplicableRedressBox.IsEnabled = false;
                    RedressNumberBox.Text =
                        CountryVisaApplicableRedressBox.Text = string.Empty;
                }
            }
        }
        #endregion
    }
}
