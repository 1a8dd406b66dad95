/*
 * A WPF control for one passenger's travel document details, working in two modes set by DocsType:
 * "PRIMARY" shows the full document fields, and any other value shows the reduced TSA set. Its
 * height follows its content, because resizing and the checkbox both read DocsTypeHeight, which
 * also reapplies the mode's visibility and label styles. On load it fills in names, binds
 * localized texts and fills combos from the current language's choice lists. A PRIMARY control
 * copies date of birth, gender and second name to its parent StackPanel's second child.
 */
#region Fenvato.APISManager namespace inclusions
using Fenvato.APISManager;
#endregion

#region standard namespace imports
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
#endregion

namespace Fenvato.APISManager.Controls
{
  /// <summary>
  /// Interaction logic for SSRDocs.xaml
  /// </summary>
  public partial class SSRDocs : UserControl
  {
    #region public properties
    public string DocsType { get; set; }
    public string PassengerNumber { get; set; }
    public string PassengerType { get; set; }
    public string LoadedFirstName { get; set; }
    public string LoadedSurName { get; set; }
    public string LoadedSecondName { get; set; }
    #endregion

    #region constructor
    public SSRDocs()
    {
      DocsType = "PRIMARY";
      PassengerNumber = "1";
      PassengerType = "ADT";
      LoadedFirstName = string.Empty;
      LoadedSurName = string.Empty;
      LoadedSecondName = string.Empty;
      InitializeComponent();
      // The handler is attached after InitializeComponent because the named grid exists only once
      // the XAML has loaded.
      DocsContentGrid.SizeChanged += new SizeChangedEventHandler(this.DocsContentGrid_SizeChanged);
    }
    #endregion

    #region private methods
    private void DocsContentGrid_SizeChanged(object sender, SizeChangedEventArgs e)
    {
      // Reading DocsTypeHeight also runs AdjustScreen, so every resize reapplies the mode's
      // visibility and label styles.
      this.Height = TopStack.ActualHeight + this.DocsTypeHeight;      
    }
    private void AdjustScreen()
    {
      // DocsType is upper-cased before the comparison, so "primary" counts as PRIMARY. Every other
      // value, including an empty string, takes the TSA branch.
      if (DocsType.ToUpper().Equals("PRIMARY"))
      {
        DOCTypeBlock.Visibility = DOCTypeCombo.Visibility = CountryOfIssueBlock.Visibility = CountryOfIssueBox.Visibility = DocNumberBlock.Visibility = DocNumberBox.Visibility = NationalityBlock.Visibility = NationalityBox.Visibility = System.Windows.Visibility.Visible;
        DocExpiryDateBlock.Visibility = DocExpiryDateBox.Visibility = DateOfExpiryFormatBlock.Visibility = System.Windows.Visibility.Visible;
        PrimaryHoldMultiPaxPassportBlock.Visibility = PrimaryHoldMultiPaxPassportCombo.Visibility = System.Windows.Visibility.Visible;

        //Set mandatory( red styles) for certain controls
        DateOfBirthBlock.Style = GenderBlock.Style = SurNameBlock.Style = FirstGivenNameBlock.Style = (System.Windows.Style)FindResource("TextBlockStandard5PX"); 
        PrimaryHeaderBlock.Visibility = System.Windows.Visibility.Visible;
        TSAHeaderBlock.Visibility = System.Windows.Visibility.Collapsed;
      }
      else //TSA
      {
        DOCTypeBlock.Visibility = DOCTypeCombo.Visibility = CountryOfIssueBlock.Visibility = CountryOfIssueBox.Visibility = DocNumberBlock.Visibility = DocNumberBox.Visibility = NationalityBlock.Visibility = NationalityBox.Visibility = System.Windows.Visibility.Collapsed;
        DocExpiryDateBlock.Visibility = DocExpiryDateBox.Visibility = DateOfExpiryFormatBlock.Visibility = System.Windows.Visibility.Collapsed;
        PrimaryHoldMultiPaxPassportBlock.Visibility = PrimaryHoldMultiPaxPassportCombo.Visibility = System.Windows.Visibility.Collapsed;
        
        //Set mandatory( red styles) for certain controls
        DateOfBirthBlock.Style = GenderBlock.Style = SurNameBlock.Style = FirstGivenNameBlock.Style = (System.Windows.Style)FindResource("TextBlockStandard5PXMandatory");

        PrimaryHeaderBlock.Visibility = System.Windows.Visibility.Collapsed;
        TSAHeaderBlock.Visibility = System.Windows.Visibility.Visible;
      }
    }
    #endregion

    #region public properties
    public double DocsTypeHeight
    {
      get
      {
        AdjustScreen();
        // In TSA mode only rows 1 and 2 count toward the height. For example, rows of 30 and 45
        // give 75, and the rest of the grid's height is left out.
        if (this.DocsType.ToUpper().Equals("PRIMARY"))
        {
          return DocsContentGrid.ActualHeight; 
        }
        else
        {
        return DocsContentGrid.RowDefinitions[1].ActualHeight + DocsContentGrid.RowDefinitions[2].ActualHeight;
        }
      }
    }    
    #endregion

   # region public methods
    public void SSRDOCSCheck_Click(object sender, RoutedEventArgs e)
    {
      // Unchecking shrinks the control to the top stack alone, while checking adds the mode's
      // content height.
      if (SSRDOCSCheck.IsChecked.Value)
      {
        DocsContentGrid.Visibility = System.Windows.Visibility.Visible;
        this.Height = TopStack.ActualHeight + this.DocsTypeHeight;
      }
      else
      {
        DocsContentGrid.Visibility = System.Windows.Visibility.Collapsed;
        this.Height = TopStack.ActualHeight;
      }
    }
    private void DateOfBirthBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
    {
      UIHelper.DateLostKeyboardFocus(sender as TextBox);
      // The copy runs after UIHelper has processed this box, so the sibling receives the processed
      // text. The parent must be a StackPanel whose child at index 1 is an SSRDocs, or the casts
      // throw.
      if (this.DocsType.ToUpper().Equals("PRIMARY"))
      {
        ((SSRDocs)((StackPanel)this.Parent).Children[1]).DateOfBirthBox.Text = this.DateOfBirthBox.Text;
      }
    }
    private void GenderCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // The IsLoaded check stops selection changes made before the control has loaded, when Parent
      // may not be set, from being copied to the sibling.
      if (this.IsLoaded && DocsType.ToUpper().Equals("PRIMARY"))
      {
        ((SSRDocs)((StackPanel)this.Parent).Children[1]).GenderCombo.SelectedIndex = this.GenderCombo.SelectedIndex;
      }
    }
    private string ReturnDate()
    {
      return DateOfBirthBox.Text;
    }    
    private void DocExpiryDateBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
    {
      UIHelper.DateLostKeyboardFocus(sender as TextBox);
    }
    private void CountryOfIssueBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
    {
      UIHelper.CountryLostKeyboardFocus(sender as TextBox);
    }

    public string GenerateHostCommand()
    {
      string command = string.Empty;

      // The two branches differ only in the mapping key. CacheMappings must have run first,
      // because a missing key makes the Hashtable return null and ToString then throws.
      if (DocsType.ToUpper().Equals("PRIMARY"))
      {
        command = ApisSettings.Mappings["SSRDOCS_PRIMARY"].ToString();
        // The template token is replaced with "P" plus the number, so PassengerNumber "2" gives
        // "P2". UIHelper.BuildCommand then fills in the rest from this control.
        command = command.Replace("[PassengerNumer]", "P" + this.PassengerNumber);

        command = UIHelper.BuildCommand(command, this);
      
      }
      else    //TSA
      {
        command = ApisSettings.Mappings["SSRDOCS_TSA"].ToString();
        command = command.Replace("[PassengerNumer]", "P" + this.PassengerNumber);

        command = UIHelper.BuildCommand(command, this);
      }
      return command;
    }
    public bool IsAllEmpty()
    {
      // Only a PRIMARY control can count as all empty, so a TSA control always returns false. Both
      // combos must have a selected value, because Equals is called on it.
      if (DocsType.ToUpper().Equals("PRIMARY") && CountryOfIssueBox.Text == string.Empty && DocNumberBox.Text == string.Empty && DOCTypeCombo.SelectedValue.Equals("") && NationalityBox.Text == string.Empty && DateOfBirthBox.Text == string.Empty && GenderCombo.SelectedValue.Equals(string.Empty) && DocExpiryDateBox.Text == string.Empty && FirstGivenNameBox.Text == string.Empty && SurNameBox.Text == string.Empty && SecondGivenNameBox.Text == string.Empty)
      {        
        return true;
      }
      return false;
    }
    public bool ValidateForm()
    {
      //if atleast one mandatory field is populated, do validation
      if (DocsType.ToUpper().Equals("PRIMARY"))
      {       
        if(!IsAllEmpty())
        {
          //mandatory fields
          if (DOCTypeCombo.SelectedValue.Equals(""))
          {
            MessageBox.Show(UIHelper.ShowMessage("DOCTYPE_MANDATORY"), "Fenvato.APISManager");
            DOCTypeCombo.Focus();
            return false;
          }
          if (CountryOfIssueBox.Text.Equals(string.Empty))
          {
            MessageBox.Show(UIHelper.ShowMessage("COUNTRYOFISSUE_MANDATORY"), "Fenvato.APISManager");
            CountryOfIssueBox.Focus();
            return false;
          }
          if (DocNumberBox.Text.Equals(string.Empty))
          {
            MessageBox.Show(UIHelper.ShowMessage("DOCNUMBER_MANDATORY"), "Fenvato.APISManager");
            DocNumberBox.Focus();
            return false;
          }
          if (DateOfBirthBox.Text.Equals(string.Empty))
          {
            MessageBox.Show(UIHelper.ShowMessage("DOB_MANDATORY"), "Fenvato.APISManager");
            DateOfBirthBox.Focus();
            return false;
          }
          if (GenderCombo.SelectedValue.Equals(string.Empty))
          {
            MessageBox.Show(UIHelper.ShowMessage("GENDER_MANDATORY"), "Fenvato.APISManager");
            GenderCombo.Focus();
            return false;
          }
          if (DocExpiryDateBox.Text.Equals(string.Empty))
          {
            MessageBox.Show(UIHelper.ShowMessage("DOCEXPIRYDATE_MANDATORY"), "Fenvato.APISManager");
            DocExpiryDateBox.Focus();
            return false;
          }
          if (SurNameBox.Text.Equals(string.Empty))
          {
            MessageBox.Show(UIHelper.ShowMessage("SURNAME_MANDATORY"), "Fenvato.APISManager");
            SurNameBox.Focus();
            return false;
          }
          if (FirstGivenNameBox.Text.Equals(string.Empty))
          {
            MessageBox.Show(UIHelper.ShowMessage("FIRST_GIVEN_NAME_MANDATORY"), "Fenvato.APISManager");
            FirstGivenNameBox.Focus();
            return false;
          }          
        } 
      }
      else
      {
        // TSA mode always requires these four fields and has no all-empty exemption.
        if (DateOfBirthBox.Text.Equals(string.Empty))
        {
          MessageBox.Show(UIHelper.ShowMessage("DOB_MANDATORY"), "Fenvato.APISManager");
          DateOfBirthBox.Focus();
          return false;
        }
        if (GenderCombo.SelectedValue.Equals(string.Empty))
        {
          MessageBox.Show(UIHelper.ShowMessage("GENDER_MANDATORY"), "Fenvato.APISManager");
          GenderCombo.Focus();
          return false;
        }
        if (SurNameBox.Text.Equals(string.Empty))
        {
          MessageBox.Show(UIHelper.ShowMessage("SURNAME_MANDATORY"), "Fenvato.APISManager");
          SurNameBox.Focus();
          return false;
        }
        if (FirstGivenNameBox.Text.Equals(string.Empty))
        {
          MessageBox.Show(UIHelper.ShowMessage("FIRST_GIVEN_NAME_MANDATORY"), "Fenvato.APISManager");
          FirstGivenNameBox.Focus();
          return false;
        }
      }
      return true;
    }
    #endregion

    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
      Width = UIHelper.ScreenWidth - 100 ;//to accomodate the scroll
      PrePopulateData();      
      // Setting IsChecked from code does not raise Click, so the height here comes from the grid's
      // SizeChanged handler rather than from SSRDOCSCheck_Click.
      SSRDOCSCheck.IsChecked = true;      
      // The combos are filled here, after the names are prefilled, because SetupCombos runs inside
      // ReBindResourceBundles.
      ReBindResourceBundles();
    }

    private void PrePopulateData()
    {
      // Only the first name goes through UIHelper.TrimTitle; the second name and surname are
      // copied as given.
      FirstGivenNameBox.Text = UIHelper.TrimTitle(this.LoadedFirstName);
      SecondGivenNameBox.Text = this.LoadedSecondName;
      SurNameBox.Text = this.LoadedSurName;
    }
    private void SetupCombos()
    {
      if(DocsType.ToUpper().Equals("PRIMARY"))
      {
        // The document type and holder combos are filled only in PRIMARY mode, while the gender
        // combo is filled in both modes.
        PopulateCombo("DOCS_DOCTYPE", DOCTypeCombo);
        PopulateCombo("DOCS_HOLDERPRIMARY", PrimaryHoldMultiPaxPassportCombo);
      }
      PopulateCombo("ALL_GENDER", GenderCombo);          
    }
    private void PopulateCombo(string listName, ComboBox targetCombo)
    {
      // The current index is kept so that rebinding after a language change keeps the choice by
      // position. For example, index 2 stays 2, and -1 (nothing selected) becomes 0.
      int index = targetCombo.SelectedIndex < 0 ? 0 : targetCombo.SelectedIndex;
      targetCombo.DisplayMemberPath = "ItemValue";
      targetCombo.SelectedValuePath = "ItemName";
      // listName must already be upper-case, since only ListName is upper-cased. If the current
      // language has no such list, FirstOrDefault gives null and reading ChoiceItems throws. Items
      // display ItemValue and select by ItemName.
      targetCombo.ItemsSource = APISLanguages.ApisCurrentChoiceLists.Where(s => s.ListName.ToUpper().Equals(listName)).FirstOrDefault().ChoiceItems;
      targetCombo.SelectedIndex = index;
    }

    /// <summary>
    /// The test compares the selected value with string.Empty by reference. When they differ, all
    /// eight labels take the mandatory style, including the four whose style AdjustScreen also
    /// sets.
    /// </summary>
    private void DOCTypeCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // Style mandatory(red) as well, for all combos, if 'Travel Document Type' is selected
      if (DOCTypeCombo.SelectedValue != (object)string.Empty)
      {
        DOCTypeBlock.Style = (System.Windows.Style)FindResource("TextBlockStandard5PXMandatory");
        CountryOfIssueBlock.Style = (System.Windows.Style)FindResource("TextBlockStandard5PXMandatory");
        DocNumberBlock.Style = (System.Windows.Style)FindResource("TextBlockStandard5PXMandatory");
        DateOfBirthBlock.Style = (System.Windows.Style)FindResource("TextBlockStandard5PXMandatory");
        GenderBlock.Style = (System.Windows.Style)FindResource("TextBlockStandard5PXMandatory");
        DocExpiryDateBlock.Style = (System.Windows.Style)FindResource("TextBlockStandard5PXMandatory");
        SurNameBlock.Style = (System.Windows.Style)FindResource("TextBlockStandard5PXMandatory");
        FirstGivenNameBlock.Style = (System.Windows.Style)FindResource("TextBlockStandard5PXMandatory");
      }
      else    // Style black, for all combos, if "select" is chosed for 'Travel Document Type' 
      {
        DOCTypeBlock.Style = (System.Windows.Style)FindResource("TextBlockStandard5PX");
        CountryOfIssueBlock.Style = (System.Windows.Style)FindResource("TextBlockStandard5PX");
        DocNumberBlock.Style = (System.Windows.Style)FindResource("TextBlockStandard5PX");
        DateOfBirthBlock.Style = (System.Windows.Style)FindResource("TextBlockStandard5PX");
        GenderBlock.Style = (System.Windows.Style)FindResource("TextBlockStandard5PX");
        DocExpiryDateBlock.Style = (System.Windows.Style)FindResource("TextBlockStandard5PX");
        SurNameBlock.Style = (System.Windows.Style)FindResource("TextBlockStandard5PX");
        FirstGivenNameBlock.Style = (System.Windows.Style)FindResource("TextBlockStandard5PX");
      }
    }    
   
    private void SecondGivenNameBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
    {
       // This copies the second given name to the sibling control only from a loaded PRIMARY
       // control, matching the date and gender handlers.
       if (this.IsLoaded && DocsType.ToUpper().Equals("PRIMARY"))
      {
       ((SSRDocs)((StackPanel) this.Parent).Children[1]).SecondGivenNameBox.Text = this.SecondGivenNameBox.Text;
      } 
    }

    #region Resource Bundling
    public void ReBindResourceBundles()
    {
      // This method is public so that a language switch can reapply the texts and refill the
      // combos from the new language's choice lists.
      UIHelper.BindWPFUserControlToResources(this);
      this.SetupCombos();
    }
    #endregion    
  }
  
}
