/*
 * Drives a WPF window that adds SVC service segments to the booking loaded in the connected
 * reservation system and then issues EMD-S documents against them. It also has a tab for editing
 * the per-carrier table of RFI codes and subcodes. Nearly every action branches on
 * IsElsavanRunning, which is set from the ConnectedGDS app setting, and then calls the same-named
 * members on either the static UIHelper or UIHelperApolo; those helpers hold the current booking,
 * its tickets and its forms of payment. At load the booking is validated and the segment grid and
 * carrier table are filled. Picking an air segment and then an RFI code narrows the code lists
 * before Add SVC writes the segment. Issue EMD works from the SVC grid and from a ticket/passenger
 * list that is rebuilt on each SVC selection by parsing terminal replies for each ticket. Carrier
 * edits live in emdCarrierData and airlineInitials; they are saved on close, or copied to and from
 * a shared folder after a directory permission check.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Configuration;
using System.Xml.Linq;
using Fenvato.TravelData;
using System.Threading;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Fenvato.EMDGenerator
{
    public partial class MainWindow : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Holds the last result of CheckNetworkAccess. It is static, so every window instance
        /// shares it. A check with a mode other than 'r' or 'w' leaves the previous value in place.
        /// </summary>
        private static bool btnBrowseFolderEnabled = false;
        /// <summary>
        /// Maps an operating carrier to the carrier that plates its tickets. It is static and is
        /// passed by ref to UIHelper.GetPlatingCarrierAndCarriers during load. AddSVCButton_Click
        /// and SegmentsGrid_SelectionChanged both take the first relation whose AssociatedCarrier
        /// equals the segment's carrier.
        /// </summary>
        public static List<PlatingCarrierCarrierAssociation> platingCarrierRelations = new List<PlatingCarrierCarrierAssociation>();
        /// <summary>
        /// Notepad lines shown for editing. The auto-property raises no change notice, so
        /// GetNotepads and the key handler call RaisePropertyChanged themselves after replacing or
        /// growing the collection.
        /// </summary>
        public ObservableCollection<RemarkEntry> NotepadItemList
        {
            get;
            set;
        }
        /// <summary>
        /// DI remark lines, handled the same way as NotepadItemList. GetDIs rebuilds this list from
        /// the helper's DIConfigs.
        /// </summary>
        public ObservableCollection<RemarkEntry> DiEntriesItemList
        {
            get;
            set;
        }
        /// <summary>
        /// Passengers offered on the Add SVC tab, each wrapping a booking Person with an IsSelected
        /// flag. Setting the property raises no notice, so callers also assign
        /// SelectedPassengerListbox.ItemsSource themselves.
        /// </summary>
        public ObservableCollection<SelectedPassenger> SelectedPassengerList
        {
            get;
            set;
        }
        /// <summary>
        /// Ticket/passenger pairs for the SVC row selected on the Issue tab, rebuilt by
        /// SVCSegmentsGrid_SelectionChanged. Only pairs with IsSelected set are passed on to
        /// IssueEMD.
        /// </summary>
        public ObservableCollection<PassengerAndTicketPair> SelectedPassengerListWithTicketNumbers
        {
            get;
            set;
        }
        public ObservableCollection<SelectedPassenger> SelectedItems
        {
            get;
            set;
        }
        public ObservableCollection<String> Carriers
        {
            get;
            set;
        }
        /// <summary>
        /// True when ConnectedGDS is exactly 'Elsavan'. It chooses UIHelper over UIHelperApolo in
        /// nearly every method. It is set in InitialStartup and set again in
        /// RefreshPNRButton_Click.
        /// </summary>
        bool IsElsavanRunning = false;
        /// <summary>
        /// Set by EnterClicked when Delete or Backspace is pressed in a grid cell.
        /// worker_RunWorkerCompleted reads and clears it, so that a deletion leaving the box at
        /// MaxLength does not move focus to the next control.
        /// </summary>
        bool deleteOrBackSpaceKeyPressed = false;
        /// <summary>
        /// Results of the permission check on the RFI data folder. Both must be true for any
        /// carrier-table edit button to stay enabled. CheckNetworkAccess overwrites these same
        /// fields when it tests the shared folder.
        /// </summary>
        bool isInRoleWithReadAccess = false;
        bool isInRoleWithWriteAccess = false;
        /// <summary>
        /// True while the carrier form is creating a carrier (set by newCarrierButton_Click) and
        /// false while it edits the selected carrier. addCarrierDataButton_Click branches on it.
        /// </summary>
        bool newEntry = false;
        /// <summary>
        /// Set of carrier codes from the carrier table; only the keys are used, and every value is
        /// an empty string. ValidatePreIssueEMD refuses issuance for a carrier that is not a key
        /// here. Hashtable.Add throws ArgumentException on a repeated key, so a duplicate code in
        /// the table stops the rebuild.
        /// </summary>
        Hashtable airlineInitials = new Hashtable();
        /// <summary>
        /// Builds the window. It makes sure an RFI data folder setting exists, wires the button
        /// handlers, and then lets InitialStartup choose the system and check sign-on. Booking
        /// validation and data loading wait for the Loaded event.
        /// </summary>
        public MainWindow()
        {
            try
            {
                Logging.TraceLog.WriteLog("Start Main Window", "", "MainWindow()");
                // An empty setting defaults to an XMLs subfolder beside the executable and is
                // saved at once, so later runs and CheckForAccess see a real path. Example: an
                // executable in folder X gives X\XMLs.
                if (String.IsNullOrEmpty(Properties.Settings.Default.XmlRFIFileLocation))
                {
                    Properties.Settings.Default.XmlRFIFileLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\XMLs";
                    Properties.Settings.Default.Save();
                }
                InitializeComponent();
                // The window is its own binding source, so XAML can bind by name to the collection
                // properties and to NpSelectedIndex and DiSelectedIndex.
                this.DataContext = this;
                this.Loaded += new RoutedEventHandler(MainWindow_Loaded);
                FareRulesButton.Click += new RoutedEventHandler(FareRulesButton_Click);
                AddSVCButton.Click += new RoutedEventHandler(AddSVCButton_Click);
                SVCExitButton.Click += new RoutedEventHandler(SVCExitButton_Click);
                IssueExitButton.Click += new RoutedEventHandler(IssueExitButton_Click);
                IssueEMDButton.Click += new RoutedEventHandler(IssueEMDButton_Click);
                RefreshPNR.Click += new RoutedEventHandler(RefreshPNRButton_Click);
                // Must run after InitializeComponent, because InitialStartup writes to
                // ApplicationVersion and AddDIRemarksCheckbox.
                InitialStartup();
                Logging.TraceLog.WriteLog("End Main Window", "", "MainWindow()");
            }
            catch (Exception ex)
            {
                // Any failure during construction is shown in a message box rather than rethrown.
                // When an inner exception exists, its message is put first.
                if (null != ex.InnerException)
                {
                    MessageBox.Show(ex.InnerException.Message + " " + ex.Message, "EMD-S Generator");
                }
                else
                {
                    MessageBox.Show(ex.Message, "EMD-S Generator");
                }
            }
        }

        void IssueExitButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        void FareRulesButton_Click(object sender, RoutedEventArgs e)
        {
        }

        void SVCExitButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Issues an EMD for the SVC row selected on the Issue tab. Once sign-on and
        /// ValidatePreIssueEMD pass, it gathers the ticked ticket/passenger pairs and picks a form
        /// of payment. It then hands these, with the three checkbox options, to the active helper's
        /// IssueEMD and shows any message that comes back.
        /// </summary>
        void IssueEMDButton_Click(object sender, RoutedEventArgs e)
        {
            Logging.TraceLog.WriteLog("Start IssueEMDButton Click", "", "IssueEMDButton_Click()");
            if (IsElsavanRunning)
            {
                // Sign-on is checked again on every click; if the user is no longer signed on, a
                // message is shown and the window closes.
                if (UIHelper.IsUserSignedOn)
            {
                if (ValidatePreIssueEMD())
                {
                    // SelectedItem is cast with 'as', so a row of another type would give null.
                    // ValidatePreIssueEMD has already required that a row is selected.
                    Gridbound issueEMDGridSegment = SVCSegmentsGrid.SelectedItem as Gridbound;
                    List<Person> persons = new List<Person>();
                    foreach (SelectedPassenger person in SelectedPassengerList)
                    {
                        SelectedPassenger selectedPerson = person;
                        if (selectedPerson.IsSelected)
                        {
                            persons.Add(selectedPerson.AssociatedPerson);
                        }
                    }
                    // Only pairs the user left ticked in the Issue tab list are sent for issuance.
                    List<PassengerAndTicketPair> listPassAndTkt = new List<PassengerAndTicketPair>();
                    foreach (PassengerAndTicketPair etkt in SelectedPassengerListWithTicketNumbers)
                    {
                        PassengerAndTicketPair pair = etkt;
                        if (pair.IsSelected)
                        {
                            listPassAndTkt.Add(pair);
                        }
                    }
                    // A form of payment is sent only when the booking has none of its own. In that
                    // case the combo's value is used, and if nothing is chosen an empty string
                    // goes through.
                    string formOfPayment = string.Empty;
                    if (null == UIHelper.CurrentBooking.FormOfPayment)
                    {
                        if (FOPCombo.SelectedIndex > -1)
                        {
                            formOfPayment = (string)FOPCombo.SelectedValue;
                        }
                    }
                    UIHelper.tempSVCScreenLines = null;
                    string issueReturnString = UIHelper.IssueEMD(issueEMDGridSegment, listPassAndTkt, InsertOSICheckbox.IsChecked.Value, RemoveSVCSegmentCheckbox.IsChecked.Value, AddDIRemarksCheckbox.IsChecked.Value, formOfPayment, string.Empty);
                    if (issueReturnString != string.Empty)
                    {
                        // issueEMDFlag is set only after the user acknowledges the result while
                        // the last SVC row is selected. Once it and addSVCFlag are both true, the
                        // window closes below, and Window_Closing then also sends the EMDL entry
                        // to the external process.
                        var eventResponse = MessageBox.Show(issueReturnString,"EMD-S Generator", MessageBoxButton.OK);
                        if (eventResponse == MessageBoxResult.OK)
                        {
                            if (SVCSegmentsGrid.SelectedIndex == SVCSegmentsGrid.Items.Count - 1)
                            {
                                issueEMDFlag = true;                           
                            }
                        }                   
                    }
                    // Both conditions must hold: an SVC was added from the last air segment and an
                    // EMD was issued on the last SVC row.
                    if (issueEMDFlag && addSVCFlag)
                    {
                        this.Close();
                    }
                    // Removing the SVC segment changes the booking, so the whole load sequence
                    // runs again to rebuild the grids, including its prompts.
                    if (RemoveSVCSegmentCheckbox.IsChecked.Value)
                    {
                        MainWindow_Loaded(null, null);
                    }
                }
            }
            else
            {
                MessageBox.Show("Please Signon to Elsavan", "EMD-S Generator");
                this.Close();
            }
            }
            else
            {
                // Same flow on UIHelperApolo, except that the close-after-last-row logic is not
                // applied and IssueEMD takes one fewer argument.
                if (UIHelperApolo.IsUserSignedOn)
                {
                    if (ValidatePreIssueEMD())
                    {
                        Gridbound issueEMDGridSegment = SVCSegmentsGrid.SelectedItem as Gridbound;
                        List<Person> persons = new List<Person>();
                        foreach (SelectedPassenger person in SelectedPassengerList)
                        {
                            SelectedPassenger selectedPerson = person;
                            if (selectedPerson.IsSelected)
                            {
                                persons.Add(selectedPerson.AssociatedPerson);
                            }
                        }
                        List<PassengerAndTicketPair> listPassAndTkt = new List<PassengerAndTicketPair>();
                        foreach (PassengerAndTicketPair etkt in SelectedPassengerListWithTicketNumbers)
                        {
                            PassengerAndTicketPair pair = etkt;
                            if (pair.IsSelected)
                            {
                                listPassAndTkt.Add(pair);
                            }
                        }
                        string formOfPayment = string.Empty;
                        if (null == UIHelperApolo.CurrentBooking.FormOfPayment)
                        {
                            if (FOPCombo.SelectedIndex > -1)
                            {
                                formOfPayment = (string)FOPCombo.SelectedValue;
                            }
                        }
                        string issueReturnString = UIHelperApolo.IssueEMD(issueEMDGridSegment, listPassAndTkt, InsertOSICheckbox.IsChecked.Value, RemoveSVCSegmentCheckbox.IsChecked.Value, AddDIRemarksCheckbox.IsChecked.Value, formOfPayment);
                        if (issueReturnString != string.Empty)
                        {
                            MessageBox.Show(issueReturnString,"EMD-S Generator");
                        }
                        if (RemoveSVCSegmentCheckbox.IsChecked.Value)
                        {
                            MainWindow_Loaded(null, null);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Please Signon to Elsavan", "EMD-S Generator");
                    this.Close();
                }
            }
            Logging.TraceLog.WriteLog("End IssueEMDButton Click", "", "IssueEMDButton_Click()");
        }

        /// <summary>
        /// Set after an issue on the last SVC row. Together with isAppClosing it makes
        /// RefreshSmartPoint also send the EMDL entry.
        /// </summary>
        private bool issueEMDFlag=false;
        /// <summary>
        /// Set only in Window_Closing, just before it calls RefreshSmartPoint.
        /// </summary>
        private bool isAppClosing = false;
        /// <summary>
        /// Set by the text-change handlers when a change removed characters. The worker completion
        /// handlers read it to leave the caret where it is after a deletion, and then clear it.
        /// </summary>
        private bool isRemoval = false;
        /// <summary>
        /// Looks for the Smartpoint process by name and starts its executable again with
        /// ACTION=REFRESHPCC, which the running copy takes to refresh the PCC; when closing after
        /// an issue it also sends the EMDL entry.
        /// </summary>
        private void RefreshSmartPoint()
        {
            string processPath = string.Empty;
            Process proc = Process.GetProcesses().FirstOrDefault(x => x.ProcessName == "Fenvato.Smartpoint");
            if (proc != null)
            {
                processPath = proc.Modules[0].FileName;
                Process.Start(processPath, "ACTION=REFRESHPCC");
                if (issueEMDFlag && isAppClosing)
                    Process.Start(processPath, "ENTRY=EMDL");
            }
        }
        /// <summary>
        /// Set when an SVC is added while the last row of SegmentsGrid is selected.
        /// IssueEMDButton_Click closes the window once this flag and issueEMDFlag are both set.
        /// </summary>
        private bool addSVCFlag=false;
        /// <summary>
        /// Adds an SVC segment for the selected air segment. Checks run in this order: sign-on,
        /// numeric amount, a selected segment, at least one passenger, RFI code and subcode, the
        /// group-deposit rule, and the e-ticket rule. The helper's AddSVC then writes the segment,
        /// and the Issue tab is shown with the refreshed SVC grid.
        /// </summary>
        void AddSVCButton_Click(object sender, RoutedEventArgs e)
        {
            Logging.TraceLog.WriteLog("Start AddSVCButton Click", "", "AddSVCButton_Click()");
            if (IsElsavanRunning)
            {
                if (UIHelper.IsUserSignedOn)
            {
                // An empty amount is caught first; IsNumeric decides everything else.
                if (AmountBox.Text == string.Empty || !UIHelper.IsNumeric(AmountBox.Text))
                {
                    MessageBox.Show("Please provide a numeric value for Amount","EMD-S Generator");
                    return;
                }

                // The air segment comes from the Add SVC grid, and its selected index also decides
                // addSVCFlag further down.
                if (null != SegmentsGrid.SelectedItem)
                {
                    Gridbound segment = SegmentsGrid.SelectedItem as Gridbound;
                    bool atLeastOnePassengerSelected = false;
                    List<Person> persons = new List<Person>();
                    BookingFile bookingFile = UIHelper.CurrentBooking;
                    foreach (SelectedPassenger person in SelectedPassengerList)
                    {
                        SelectedPassenger selectedPerson = person;
                        if (selectedPerson.IsSelected)
                        {
                            persons.Add(selectedPerson.AssociatedPerson);
                            atLeastOnePassengerSelected = true;
                        }
                        
                    }
                    // SelectedPeople is stored on the helper before the empty-selection check, so
                    // it holds an empty list if the user selected nobody.
                    UIHelper.SelectedPeople = persons;
                    if (!atLeastOnePassengerSelected)
                    {
                        MessageBox.Show("Please select at least one passenger","EMD-S Generator");
                        return;
                    }

                    if (null == RFICombo.SelectedValue)
                    {
                        MessageBox.Show("Please select a RFI code", "EMD-S Generator");
                        return;
                    }
                    if (null == EMDRFISubCombo.SelectedValue)
                    {
                        MessageBox.Show("Please select a RFI Subcode", "EMD-S Generator");
                        return;
                    }
                    // Subcode entries are built as 'SubCode - Name' by
                    // SegmentsGrid_SelectionChanged, so the text is split at the first hyphen.
                    // Example: 'A1B - Bag fee' gives code 'A1B' and description 'Bag fee'. An
                    // entry with no hyphen keeps the whole text as the code and has an empty
                    // description.
                    string rfiSubCode = EMDRFISubCombo.SelectedValue.ToString();                 
                    string rfiSubCodeDescription = string.Empty;
                    int index = rfiSubCode.IndexOf("-");
                    if (index > -1)
                    {
                        rfiSubCodeDescription = rfiSubCode.Substring(index + 1).Trim();
                        rfiSubCode = rfiSubCode.Substring(0, index).Trim();
                    }
                    // GroupDepositRFISubCode is a comma-separated list compared case-insensitively
                    // and without trimming, so an item written as ' X' does not match 'X'. If the
                    // setting is missing, Split throws a NullReferenceException.
                    string[] groupDepositCodeList = (System.Configuration.ConfigurationManager.AppSettings["GroupDepositRFISubCode"]).Split(',');
                    int groupDepositCodeIndex = Array.FindIndex(groupDepositCodeList, dr => dr.Equals(rfiSubCode, StringComparison.InvariantCultureIgnoreCase));
                    if (groupDepositCodeIndex > -1)
                    {
                        if (!UIHelper.IsGroupPNR())
                        {
                            MessageBox.Show("When using EMD-S Generator application for Group Deposit, you must use the Group PNR.", "EMD-S Generator");
                            return;
                        }
                    }
                    // On Elsavan a missing e-ticket only warns and lets the user continue; the
                    // Apollo branch below stops instead.
                    if (UIHelper.IsEticketRequired(rfiSubCode,persons))
                    {
                        string message = "Should not add SVC segment for non-ticketed passenger(s)-";
                        string passengerNames=UIHelper.GetPassengerName(persons);
                        var res = MessageBox.Show(string.Format("{0} {1}", message, passengerNames + " Would you like to continue ?"), "EMD-S Generator", MessageBoxButton.YesNo);
                        if (res == MessageBoxResult.No)
                            return;
                    }
                    // When any relations are loaded, the segment's PlatingCarrier becomes the
                    // related plating carrier, or the segment's own carrier when no relation
                    // matches. With no relations it is left as it was. ValidatePreIssueEMD later
                    // checks this PlatingCarrier against airlineInitials.
                    if (platingCarrierRelations != null && platingCarrierRelations.Count() > 0)
                    {
                        if (platingCarrierRelations.Find(x => x.AssociatedCarrier == segment.Carrier) != null)
                        {
                            segment.PlatingCarrier = platingCarrierRelations.Find(x => x.AssociatedCarrier == segment.Carrier).PlatingCarrier;
                        }
                        else
                            segment.PlatingCarrier = segment.Carrier;
                    }
                    // AddSVC returns an empty string when it has nothing to report. Any other text
                    // is shown, but it does not stop the grid refresh that follows.
                    string returnString = UIHelper.AddSVC(segment, RFICombo.SelectedValue.ToString(), rfiSubCode, rfiSubCodeDescription, AmountBox.Text, persons);
                    if (returnString != string.Empty)
                    {
                        MessageBox.Show(returnString, "EMD-S Generator");
                    }
                    // Clearing ItemsSource first makes the grid drop its old view before the
                    // helper's list is attached again.
                    SVCSegmentsGrid.ItemsSource = null;
                    // Adding from the last air segment arms the automatic close that follows the
                    // next issue on the last SVC row.
                    if (SegmentsGrid.SelectedIndex == SegmentsGrid.Items.Count - 1)
                    {
                        addSVCFlag = true;                      
                    }
                    // Builds one hyphen-joined line per SVC grid row for the trace log before the
                    // grid is bound again.
                    string logMessage = "";
                    foreach (Gridbound gridSeg in UIHelper.IssueGridSegments)
                    {
                        logMessage = logMessage + gridSeg.Amount + "-" + gridSeg.Carrier + "-" + gridSeg.Date + "-" + gridSeg.Destination + "-" +
                            gridSeg.EMDNumber + "-" + gridSeg.Flight + "-" + gridSeg.Origin + "-" + gridSeg.RFICode + "-" + gridSeg.RFISubCode + "-" +
                            gridSeg.RFISubCodeDescription + "-" + gridSeg.SegmentNumber + "-" + gridSeg.Status + Environment.NewLine;
                    }
                    Logging.TraceLog.WriteLog("SVCSegmentsGrid", "", logMessage + "-*-");
                    SVCSegmentsGrid.ItemsSource = UIHelper.IssueGridSegments;
                    IssueEMDTab.IsSelected = true;     
                    // The external process is asked to refresh on every path that reaches here,
                    // including when AddSVC returned a message.
                    RefreshSmartPoint();
                }
                else
                {
                    MessageBox.Show("Please select a segment from the Grid", "EMD-S Generator");
                }
            }
            else
            {
                MessageBox.Show("Please Signon to Elsavan", "EMD-S Generator");
                this.Close();
            }
            }
            else
            {
                // Mirror of the branch above on UIHelperApolo, with these differences: the
                // group-deposit subcode is the fixed value '997' instead of a config list, and a
                // missing e-ticket stops the add instead of asking. Also, no plating carrier is
                // assigned, addSVCFlag is not set and RefreshSmartPoint is not called.
                if (UIHelperApolo.IsUserSignedOn)
                {
                    if (AmountBox.Text == string.Empty || !UIHelperApolo.IsNumeric(AmountBox.Text))
                    {
                        MessageBox.Show("Please provide a numeric value for Amount", "EMD-S Generator");
                        return;
                    }

                    if (null != SegmentsGrid.SelectedItem)
                    {
                        Gridbound segment = SegmentsGrid.SelectedItem as Gridbound;
                        bool atLeastOnePassengerSelected = false;
                        List<Person> persons = new List<Person>();
                        BookingFile bookingFile = UIHelperApolo.CurrentBooking;
                        foreach (SelectedPassenger person in SelectedPassengerList)
                        {
                            SelectedPassenger selectedPerson = person;
                            if (selectedPerson.IsSelected)
                            {
                                persons.Add(selectedPerson.AssociatedPerson);
                                atLeastOnePassengerSelected = true;
                            }

                        }
                        UIHelperApolo.SelectedPeople = persons;
                        if (!atLeastOnePassengerSelected)
                        {
                            MessageBox.Show("Please select at least one passenger", "EMD-S Generator");
                            return;
                        }
                        if (null == RFICombo.SelectedValue)
                        {
                            MessageBox.Show("Please select a RFI code", "EMD-S Generator");
                            return;
                        }
                        if (null == EMDRFISubCombo.SelectedValue)
                        {
                            MessageBox.Show("Please select a RFI Subcode", "EMD-S Generator");
                            return;
                        }
                        string rfiSubCode = EMDRFISubCombo.SelectedValue.ToString();
                        string rfiSubCodeDescription = string.Empty;
                        int index = rfiSubCode.IndexOf("-");
                        if (index > -1)
                        {
                            rfiSubCodeDescription = rfiSubCode.Substring(index + 1).Trim();
                            rfiSubCode = rfiSubCode.Substring(0, index).Trim();
                        }
                        if (rfiSubCode.Equals("997", StringComparison.InvariantCultureIgnoreCase))
                        {
                            if (!UIHelperApolo.IsGroupPNR())
                            {
                                MessageBox.Show("When using EMD-S Generator application for Group Deposit, you must use the Group PNR.", "EMD-S Generator");
                                return;
                            }
                        }
                        if (UIHelperApolo.IsEticketRequired(rfiSubCode, persons))
                        {
                            string message = "Cannot add SVC segment for non-ticketed passenger(s)-";
                            string passengerNames = UIHelperApolo.GetPassengerName(persons);
                            MessageBox.Show(string.Format("{0} {1}", message, passengerNames), "EMD-S Generator");
                            return;
                        }
                        string returnString = UIHelperApolo.AddSVC(segment, RFICombo.SelectedValue.ToString(), rfiSubCode, rfiSubCodeDescription, AmountBox.Text, persons);
                        if (returnString != string.Empty)
                        {
                            MessageBox.Show(returnString, "EMD-S Generator");
                        }
                        SVCSegmentsGrid.ItemsSource = null;
                        string logMessage = "";
                        foreach (Gridbound gridSeg in UIHelperApolo.IssueGridSegments)
                        {
                            logMessage = logMessage + gridSeg.Amount + "-" + gridSeg.Carrier + "-" + gridSeg.Date + "-" + gridSeg.Destination + "-" +
                                gridSeg.EMDNumber + "-" + gridSeg.Flight + "-" + gridSeg.Origin + "-" + gridSeg.RFICode + "-" + gridSeg.RFISubCode + "-" +
                                gridSeg.RFISubCodeDescription + "-" + gridSeg.SegmentNumber + "-" + gridSeg.Status + Environment.NewLine;
                        }
                        Logging.TraceLog.WriteLog("SVCSegmentsGrid", "", logMessage + "-*-");
                        SVCSegmentsGrid.ItemsSource = UIHelperApolo.IssueGridSegments;
                        // Hides the second column of the SVC grid for this system;
                        // MainWindow_Loaded does the same when it binds existing SVCs.
                        SVCSegmentsGrid.Columns[1].Visibility = System.Windows.Visibility.Hidden;
                        IssueEMDTab.IsSelected = true;
                    }
                    else
                    {
                        MessageBox.Show("Please select a segment from the Grid", "EMD-S Generator");
                    }
                }
                else
                {
                    MessageBox.Show("Please Signon to Elsavan", "EMD-S Generator");
                    this.Close();
                }
            }
            Logging.TraceLog.WriteLog("End AddSVCButton Click", "", "AddSVCButton_Click()");
        }


        /// <summary>
        /// Runs on the Loaded event, and runs again after an issue that removed the SVC segment. It
        /// validates the booking, offers the supported forms of payment, loads any existing SVC
        /// segments into the Issue grid, and then fills the Add SVC and carrier tabs. Failed
        /// validation closes the window. Any exception is logged and shown, and the window stays
        /// open.
        /// </summary>
        void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            Logging.TraceLog.WriteLog("Start Mainwindow Load ", "", "MainWindow_Loaded()");
            try
            {
                // Validation for SignedOn PNR with ET, Air segement, Passenger and FOP
                Logging.TraceLog.WriteLog("Start Validation Mainwindow ", "", "IsValidated()");
                if (IsElsavanRunning)
                {
                    if (IsValidated())
                    {
                        // IsFOPValidated also trims the helper's FOPs down to the EMD-supported
                        // ones, so the combo offers only those.
                        if (IsFOPValidated())
                        {                            
                            FOPCombo.ItemsSource = UIHelper.FOPs;
                            FOPCombo.SelectedIndex = 0;
                        }
                        // Existing SVC lines mean work was started earlier. Every passenger is
                        // selected on the helper and the plating relations are loaded before
                        // ReadSVCs builds IssueGridSegments.
                        if (UIHelper.SVCScreenLines.Count > 0)
                        {
                            List<Person> persons = new List<Person>();
                            BookingFile bookingFile = UIHelper.CurrentBooking;
                            foreach (Person person in bookingFile.Passengers)
                            {
                                persons.Add(person);
                            }
                            UIHelper.SelectedPeople = persons;

                            List<TicketPassengerPair> tktNamePair = UIHelper.TicketsAndPaxNames;
                            string passName = string.Empty;
                            // Only tickets belonging to the first name in TicketsAndPaxNames are
                            // read. Example: for the pairs (A,t1), (B,t2), (A,t3), tickets t1 and
                            // t3 are read and t2 is skipped.
                            foreach (TicketPassengerPair pair in tktNamePair)
                            {
                                if (string.IsNullOrEmpty(passName))
                                {
                                    passName = pair.Name;
                                    UIHelper.GetPlatingCarrierAndCarriers(pair.TicketNumber, ref platingCarrierRelations);
                                }
                                else if (passName == pair.Name)
                                {
                                    UIHelper.GetPlatingCarrierAndCarriers(pair.TicketNumber, ref platingCarrierRelations);
                                }
                            }

                            UIHelper.ReadSVCs();
                            SVCSegmentsGrid.ItemsSource = UIHelper.IssueGridSegments;
                            // Answering No disables the Add SVC tab, so only issuance remains.
                            var eventResponse = MessageBox.Show("Application has detected existing SVC Segments, Would you like to add another SVC segment?", "EMD-S Generator", MessageBoxButton.YesNo);
                            if (eventResponse == MessageBoxResult.No)
                            {
                                AddSVCTab.IsEnabled = false;
                                IssueEMDTab.IsSelected = true;
                            }
                        }
                        // PopulateData runs whether or not SVCs already existed, so the Add SVC
                        // tab is always filled once validation passes.
                        PopulateData();
                        PopulateAboutTab();
                    }
                    else
                    {
                        Logging.TraceLog.WriteLog("Validation Fail ", "", "IsValidated()");
                        // Closing here, inside Loaded, ends the window before any tab is filled.
                        this.Close();
                    }
                    Logging.TraceLog.WriteLog("End Validation Mainwindow ", "", "IsValidated()");
                    Logging.TraceLog.WriteLog("End Mainwindow Load ", "", "MainWindow_Loaded()");
                }
                else
                {
                    if(IsValidated())
                    {
                        if (IsFOPValidated())
                        {
                            FOPCombo.ItemsSource = UIHelperApolo.FOPs;
                            FOPCombo.SelectedIndex = 0;
                        }
                        if (UIHelperApolo.SVCScreenLines.Count > 0)
                        {
                            List<Person> persons = new List<Person>();
                            BookingFile bookingFile = UIHelperApolo.CurrentBooking;
                            foreach (Person person in bookingFile.Passengers)
                            {
                                persons.Add(person);
                            }
                            UIHelperApolo.SelectedPeople = persons;
                            UIHelperApolo.ReadSVCs();
                            SVCSegmentsGrid.ItemsSource = UIHelperApolo.IssueGridSegments;
                            SVCSegmentsGrid.Columns[1].Visibility = System.Windows.Visibility.Hidden;
                            var eventResponse = MessageBox.Show("Application has detected existing SVC Segments, Would you like to add another SVC segment?", "EMD-S Generator", MessageBoxButton.YesNo);
                            if (eventResponse == MessageBoxResult.No)
                            {
                                AddSVCTab.IsEnabled = false;
                                IssueEMDTab.IsSelected = true;
                            }
                        }
                        PopulateData();
                        PopulateAboutTab();
                    }
                    else
                    {
                        Logging.TraceLog.WriteLog("Validation Fail ", "", "IsValidated()");
                        this.Close();
                    }
                    Logging.TraceLog.WriteLog("End Validation Mainwindow ", "", "IsValidated()");
                    Logging.TraceLog.WriteLog("End Mainwindow Load ", "", "MainWindow_Loaded()");
                }
                // Checkbox defaults come from app settings after all the loading above.
                // Convert.ToBoolean gives false for a missing setting and throws on text other
                // than true or false; the catch below reports that.
                InsertOSICheckbox.IsChecked = Convert.ToBoolean(ConfigurationManager.AppSettings["InsertOSI"]);
                AddDIRemarksCheckbox.IsChecked = Convert.ToBoolean(ConfigurationManager.AppSettings["AddDIRemarks"]);
            }
            catch (Exception ex)
            {
                Logging.TraceLog.WriteLog("Exception Application not loaded", "", ex.Message + " MainWindow_Loaded()");
                MessageBox.Show("Unable to load the application" + Environment.NewLine + ex.Message, "EMD-S Generator");
            }
        }

        /// <summary>
        /// Shows the file's ProductVersion, replacing the assembly version that InitialStartup
        /// wrote, and appends the connected system and that version to the window title.
        /// </summary>
        void PopulateAboutTab()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            System.Diagnostics.FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(assembly.Location);
            ApplicationVersion.Text = fvi.ProductVersion;
            Title = Title + " " + ConfigurationManager.AppSettings["ConnectedGDS"] + " (Application Version: " + ApplicationVersion.Text + ")";
        }

        /// <summary>
        /// Reads ConnectedGDS again, reloads the booking through the helper, refreshes the
        /// form-of-payment combo and notifies the external process. The segment and SVC grids are
        /// not rebuilt here.
        /// </summary>
        void RefreshPNRButton_Click(object sender, RoutedEventArgs e)
        {
            string appSetting = ConfigurationManager.AppSettings["ConnectedGDS"];
            IsElsavanRunning = appSetting == "Elsavan" ? true : false;            
            if (IsElsavanRunning)
            {
                UIHelper.ReloadPNR();
                UIHelper.ReloadCurrentPNR();
                // IsFOPValidated narrows FOPs to the supported forms again before the combo is
                // rebound. When it fails, the combo keeps its previous binding.
                if (IsFOPValidated())
                {
                    FOPCombo.ItemsSource = UIHelper.FOPs;
                    FOPCombo.SelectedIndex = 0;
                }
            }
            else{
                UIHelperApolo.ReloadPNR();
                UIHelperApolo.ReloadCurrentPNR();
                if (IsFOPValidated())
                {
                    FOPCombo.ItemsSource = UIHelperApolo.FOPs;
                    FOPCombo.SelectedIndex = 0;
                }
            }
            RefreshSmartPoint();
        }

        /// <summary>
        /// Checks run before issuing, in this order: an SVC row is selected, at least one ticket
        /// pair is ticked, the list box has a selection collection, the booking has a form of
        /// payment, and the issuing carrier is in airlineInitials. The first failure shows a
        /// message and returns false.
        /// </summary>
        private bool ValidatePreIssueEMD()
        {
            if (null == SVCSegmentsGrid.SelectedItem)
            {
                MessageBox.Show("Please add or select SVC segment first", "EMD-S Generator");
                return false;
            }
            bool ETKTSelected = false;
            foreach (PassengerAndTicketPair pair in SelectedPassengerListWithTicketNumbers)
            {
                if (pair.IsSelected)
                {
                    ETKTSelected = true;
                    break;
                }
            }
            if (IsElsavanRunning)
            {
                if (!ETKTSelected)
                {
                    MessageBox.Show("Please select a ticket number", "EMD-S Generator");
                    return false;
                }
                if (null == SelectedPassengerForEMDIssueListbox.SelectedItems)
                {
                    MessageBox.Show("Please select a ticket number", "EMD-S Generator");
                    return false;
                }
                if (!UIHelper.DoesPnrHaveAFOP())
                {
                    MessageBox.Show("FOP not found in booking file", "EMD-S Generator");
                    return false;
                }
                //Check the Airline Initial with our config airline initials
                foreach (PassengerAndTicketPair pair in SelectedPassengerListWithTicketNumbers)
                {
                    // The carrier test depends only on the selected SVC row, not on the pair. It
                    // therefore fails on the first ticked pair, and that pair's ticket number is
                    // the one named in the message.
                    PassengerAndTicketPair pn = pair;
                    if (pn.IsSelected)
                    {
                        // The plating carrier of the selected SVC segment, which issues the
                        // EMD, must be one of the carrier-code table.
                        if (!airlineInitials.ContainsKey((SVCSegmentsGrid.SelectedItem as Gridbound).PlatingCarrier))
                        {
                            MessageBox.Show("Ticket number " + pn.TicketNumber + " has a carrier that is not currently supported for EMD Issuance", "EMD-S Generator");
                            return false;
                        }
                    }
                }
            }
            else
            {
                if (!ETKTSelected)
                {
                    MessageBox.Show("Please select a ticket number", "EMD-S Generator");
                    return false;
                }
                if (null == SelectedPassengerForEMDIssueListbox.SelectedItems)
                {
                    MessageBox.Show("Please select a ticket number", "EMD-S Generator");
                    return false;
                }
                if (!UIHelperApolo.DoesPnrHaveAFOP())
                {
                    MessageBox.Show("FOP not found in booking file", "EMD-S Generator");
                    return false;
                }
                //Check the Airline Initial with our config airline initials
                foreach (PassengerAndTicketPair pair in SelectedPassengerListWithTicketNumbers)
                {
                    PassengerAndTicketPair pn = pair;
                    if (pn.IsSelected)
                    {
                        // This branch checks the segment's operating Carrier, because AddSVC on
                        // this system assigns no plating carrier.
                        if (!airlineInitials.ContainsKey((SVCSegmentsGrid.SelectedItem as Gridbound).Carrier))
                        {
                            MessageBox.Show("Ticket number " + pn.TicketNumber + " has a carrier that is not currently supported for EMD Issuance", "EMD-S Generator");
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Reads ConnectedGDS once: exactly "Elsavan" selects UIHelper, anything else selects
        /// UIHelperApolo. Not being signed on closes the window.
        /// </summary>
        private void InitialStartup()
        {
            IsElsavanRunning = false;
            string appSetting = ConfigurationManager.AppSettings["ConnectedGDS"];
            IsElsavanRunning = appSetting == "Elsavan" ? true : false;
            if (IsElsavanRunning)
            {
                if (UIHelper.IsUserSignedOn)
                {
                    // Failures while reading CurrentBooking and the version are ignored, and the
                    // window still goes on to Loaded.
                    try
                    {
                        BookingFile bookingFile = UIHelper.CurrentBooking;
                        Assembly assembly = Assembly.GetExecutingAssembly();
                        ApplicationVersion.Text = assembly.GetName().Version.ToString();
                        // This checked state is later overwritten by the AddDIRemarks app setting
                        // in MainWindow_Loaded.
                        AddDIRemarksCheckbox.IsChecked = true;
                    }
                    catch
                    {
                    }
                }
                else
                {
                    MessageBox.Show("Please Signon to Elsavan", "EMD-S Generator");
                    this.Close();
                }
            }
            else
            {
                if (UIHelperApolo.IsUserSignedOn)
                {
                    try
                    {
                        BookingFile bookingFile = UIHelperApolo.CurrentBooking;
                        Assembly assembly = Assembly.GetExecutingAssembly();
                        ApplicationVersion.Text = assembly.GetName().Version.ToString();
                        AddDIRemarksCheckbox.IsChecked = true;
                    }
                    catch
                    {
                    }
                }
                else
                {
                    MessageBox.Show("Please Signon to Apollo", "EMD-S Generator");
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Returns false with a message in two cases: the booking has no form of payment and the
        /// helper lists none, or the booking has one but none of the listed forms is EMD-supported.
        /// When supported forms exist, the helper's FOPs list is replaced by them.
        /// </summary>
        private bool IsFOPValidated()
        {
            if(IsElsavanRunning)
            {
                // When the booking has no FOP of its own, the listed FOPs are accepted as they
                // are, without filtering; only an empty or null list fails.
                if (!UIHelper.DoesPnrHaveAFOP())
                {
                    IEnumerable<string> faltaFops = UIHelper.FOPs;
                    if (null == faltaFops || faltaFops.Count() < 1)
                    {
                        MessageBox.Show("No Form of payment found in the booking file."
                            + "Please add a valid form of payment to the booking file and click on Refresh button on EMD-S Generator", "EMD-S Generator");
                        return false;
                    }
                }
                else
                {
                    // Matching walks EMDSupportedFOP and compares case-insensitively, so the
                    // spelling kept is the supported list's. Example: FOPs {'cash','VI'} with
                    // supported {'CASH','CHECK'} leave FOPs as {'CASH'}.
                    IEnumerable<string> falta = UIHelper.FOPs;
                    IEnumerable<string> tiene = UIHelper.EMDSupportedFOP;
                    List<string> coincidencias = new List<string>();
                    foreach (string fop in tiene)
                    {
                        if (falta.Contains(fop, StringComparer.CurrentCultureIgnoreCase))
                        {
                            coincidencias.Add(fop);
                        }
                    }
                    if (!(coincidencias.Count > 0))
                    {
                        MessageBox.Show("Form of payment found in the booking file is not EMD supported."
                            + "Please update valid form of payment to the booking file and click on Refresh button on EMD-S Generator.", "EMD-S Generator");
                        return false;
                    }
                    // Clear followed by AddRange changes the helper's list in place, which is why
                    // the combo bound to it afterwards shows only the supported forms.
                    UIHelper.FOPs.Clear();
                    UIHelper.FOPs.AddRange(coincidencias);
                }
            }
            else
            {
                if (!UIHelperApolo.DoesPnrHaveAFOP())
                {
                    IEnumerable<string> faltaFops = UIHelperApolo.FOPs;
                    if (null == faltaFops || faltaFops.Count() < 1)
                    {
                        MessageBox.Show("No Form of payment found in the booking file."
                            + "Please add a valid form of payment to the booking file and click on Refresh button on EMD-S Generator", "EMD-S Generator");
                        return false;
                    }
                }
                else
                {
                    IEnumerable<string> falta = UIHelperApolo.FOPs;
                    IEnumerable<string> tiene = UIHelperApolo.EMDSupportedFOP;
                    List<string> coincidencias = new List<string>();
                    foreach (string fop in tiene)
                    {
                        if (falta.Contains(fop, StringComparer.CurrentCultureIgnoreCase))
                        {
                            coincidencias.Add(fop);
                        }
                    }
                    if (!(coincidencias.Count > 0))
                    {
                        MessageBox.Show("Form of payment found in the booking file is not EMD supported."
                            + "Please update valid form of payment to the booking file and click on Refresh button on EMD-S Generator.", "EMD-S Generator");
                        return false;
                    }
                    UIHelperApolo.FOPs.Clear();
                    UIHelperApolo.FOPs.AddRange(coincidencias);
                }
            }
            return true;
        }

        /// <summary>
        /// Booking checks run before any tab is filled, in this order: no infants, at least one air
        /// segment, tickets, then names. A missing ticket only asks the user; answering Yes returns
        /// true at once and skips the name check.
        /// </summary>
        private bool IsValidated()
        {
            if (IsElsavanRunning)
            {
                if (UIHelper.HasInfantInPNR())
                {
                    // An infant in the booking stops the tool on both systems.
                    MessageBox.Show("EMD-S is not supported with Infants in Itinerary","EMD-S Generator");                   
                    return false;
                }
                if (!UIHelper.HasAirSegments())
                {
                    MessageBox.Show("No active itinerary found", "EMD-S Generator");
                    return false;
                }
                if (UIHelper.Tickets.Count() == 0)
                {
                    MessageBoxResult eventResponse = MessageBox.Show("Warning: No active ET found in the BF, Do you want to Continue ?",
                        "EMD-S Generator", MessageBoxButton.YesNo);
                    // MessageBoxResult.Yes converts to the text 'Yes', so this comparison accepts
                    // exactly the Yes button.
                    if (eventResponse.ToString().Equals("Yes", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return true;
                    }
                    return false;
                }

                if (!UIHelper.HasNamesInPNR())
                {
                    MessageBox.Show("No active passenger found in itinerary", "EMD-S Generator");
                    return false;
                }
                return true;
            }
            else
            {
                if (UIHelperApolo.HasInfantInPNR())
                {
                    MessageBox.Show("EMD-S is not supported with Infants in Itinerary", "EMD-S Generator");
                    return false;
                }
                if (!UIHelperApolo.HasAirSegments())
                {
                    MessageBox.Show("No active itinerary found", "EMD-S Generator");
                    return false;
                }
                // With no tickets, this system also requires a group PNR after the user answers
                // Yes.
                if (UIHelperApolo.Tickets.Count() == 0)
                {
                    MessageBoxResult eventResponse = MessageBox.Show("No Open or ARPT tickets found in the booking.To issue EMD for Group Deposit or any transaction other than Change fee or Correction name fee, click Yes to continue.",
                        "EMD-S Generator", MessageBoxButton.YesNo);
                    if (eventResponse.ToString().Equals("Yes", StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (!UIHelperApolo.IsGroupPNR())
                        {
                            MessageBox.Show("When using EMD-S Generator application for Group Deposit, you must use the Group PNR.", "EMD-S Generator");
                            return false;
                        }
                        return true;
                    }
                    return false;
                }

                if (!UIHelperApolo.HasNamesInPNR())
                {
                    MessageBox.Show("No active passenger found in itinerary", "EMD-S Generator");
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Fills the Add SVC tab and the carrier tab. It loads the segment grid, emdCarrierData
        /// from the helper, airlineInitials and the carrier list, empty RFI combos, the DI and
        /// notepad grids, all passengers pre-selected with group entries left out, the plating
        /// relations, and the permission state of the data folder. A failure reading carrier data
        /// shows its message and closes the window.
        /// </summary>
        private void PopulateData()
        {
            if (IsElsavanRunning)
            {
                SegmentsGrid.ItemsSource = UIHelper.SVCGridSegments;
            }
            else{
                SegmentsGrid.ItemsSource = UIHelperApolo.SVCGridSegments;
            }
            try
            {
                if (IsElsavanRunning)
                {
                    // Exceptions from GetEMDData are shown and the window is closed here, instead
                    // of reaching MainWindow_Loaded's handler.
                    emdCarrierData = new ObservableCollection<EMDCarrierData>(UIHelper.GetEMDData());
                }
                else
                {
                    emdCarrierData = new ObservableCollection<EMDCarrierData>(UIHelperApolo.GetEMDData());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "EMD-S Generator");
                this.Close();
                return;
            }
            // airlineInitials and Carriers are both rebuilt from emdCarrierData, so the issue
            // check and the carrier list box stay in step; addCarrierDataButton_Click repeats the
            // same rebuild.
            airlineInitials.Clear();
            List<string> carrierNames = new List<string>();
            foreach (EMDCarrierData data in emdCarrierData)
            {
                carrierNames.Add(data.CodeAndName);
                airlineInitials.Add(data.Code, string.Empty);
            }
            Carriers = new ObservableCollection<string>(carrierNames);
            carrierList.ItemsSource = Carriers;
            // The RFI lists stay empty until a segment is picked in SegmentsGrid.
            RFICombo.ItemsSource = null;
            RFICombo.SelectedIndex = 0;
            EMDRFISubCombo.ItemsSource = null;
            EMDRFISubCombo.SelectedIndex = 0;            
            GetNotepads();
            GetDIs();            
            ObservableCollection<SelectedPassenger> passengerList = new ObservableCollection<SelectedPassenger>();
            BookingFile bookingFile = null;
            if (IsElsavanRunning)
            {
                bookingFile = UIHelper.CurrentBooking;
            }
            else
            {
                bookingFile = UIHelperApolo.CurrentBooking;
            }
            SelectedPassenger passenger;
            foreach (Person person in bookingFile.Passengers)
            {
                // Group entries stand for the whole group, so they are not offered as individual
                // passengers.
                if (!person.IsGroup)
                {
                    passenger = new SelectedPassenger();
                    passenger.IsSelected = true;
                    // The display name is 'LAST\FIRST', joined with a backslash.
                    passenger.Name = person.LastName + "\\" + person.FirstName;
                    passenger.AssociatedPerson = person;
                    passengerList.Add(passenger);
                }
            }
            SelectedPassengerList = passengerList;
            SelectedPassengerListbox.ItemsSource = SelectedPassengerList;
            dataLocationTextBlock.Text = Properties.Settings.Default.XmlRFIFileLocation;            
            // Reads TicketsAndPaxNames and the plating relations through UIHelper in both
            // branches, using the same first-name rule as MainWindow_Loaded.
            List<TicketPassengerPair> tktNamePair = UIHelper.TicketsAndPaxNames;
            string passName = string.Empty;
            foreach (TicketPassengerPair pair in tktNamePair)
            {
                if (string.IsNullOrEmpty(passName))
                {
                    passName = pair.Name;
                    UIHelper.GetPlatingCarrierAndCarriers(pair.TicketNumber, ref platingCarrierRelations);
                }
                else if (passName == pair.Name)
                {
                    UIHelper.GetPlatingCarrierAndCarriers(pair.TicketNumber, ref platingCarrierRelations);
                }
            }
            // CheckForAccess must come after the carrier table is loaded, since it enables or
            // disables the buttons that edit the table.
            CheckForAccess();
            txtEditorPath.Text = ConfigurationManager.AppSettings["NetworkPathToShare"];
        }

        /// <summary>
        /// Finds the first programmatic SSR with the same origin, destination and flight number
        /// that lists this passenger, matched by first and last name, passenger number and type. It
        /// returns that SSR's text with the last two characters removed, or null when nothing
        /// matches or the text is empty. Example: 'ABCDE12' gives 'ABCDE'. Text shorter than two
        /// characters makes Remove throw.
        /// </summary>
        private string GetTicketCode(BookingFile file, Gridbound segment, Person person)
        {
            foreach (BookingFileProgrammaticSsr bookingFileProgrammaticSsr in file.ProgrammaticSsrs)
            {
                if (bookingFileProgrammaticSsr.Segment.Origin.Code == segment.Origin &&
                    bookingFileProgrammaticSsr.Segment.Destination.Code == segment.Destination &&
                    bookingFileProgrammaticSsr.Segment.FlightNumber.ToString() == segment.Flight)
                {
                   ReadOnlyCollection<Person> ssrPersonList = bookingFileProgrammaticSsr.Passengers;
                   Person p = ssrPersonList.FirstOrDefault(x => (x.FirstName == person.FirstName
                            && x.LastName == person.LastName &&
                            x.PassengerNumber == person.PassengerNumber && x.PassengerType == person.PassengerType));
                    if (p != null)
                    {
                        if (!string.IsNullOrEmpty(bookingFileProgrammaticSsr.Text))
                            return bookingFileProgrammaticSsr.Text.Remove(bookingFileProgrammaticSsr.Text.Length - 2);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Rebuilds DiEntriesItemList as a new collection from the helper's DIConfigs, with one
        /// 'DI.' entry per line. It then raises the change notice so the grid rebinds to the new
        /// instance. A null or empty config list leaves the collection empty.
        /// </summary>
        private void GetDIs()
        {
            DiEntriesItemList = new ObservableCollection<RemarkEntry>();
            List<string> temp = null;
            if (IsElsavanRunning)
            {
                temp = UIHelper.DIConfigs;
            }
            else
            {
                temp = UIHelperApolo.DIConfigs;
            }
            if (null != temp && temp.Count > 0)
            {
                RemarkEntry remark;
                foreach (String di in temp)
                {
                    remark = new RemarkEntry("DI.", di);
                    DiEntriesItemList.Add(remark);

                }
            }
            RaisePropertyChanged("DiEntriesItemList");
        }

        /// <summary>
        /// Works like GetDIs, but reads the helper's NPConfigs and tags each entry 'NP.'.
        /// </summary>
        private void GetNotepads()
        {
            NotepadItemList = new ObservableCollection<RemarkEntry>();
            List<string> temp = null;
            if (IsElsavanRunning)
            {
                temp = UIHelper.NPConfigs;
            }
            else
            {
                temp = UIHelperApolo.NPConfigs;
            }
            if (null != temp && temp.Count > 0)
            {
                RemarkEntry remark;
                foreach (String np in temp)
                {
                    remark = new RemarkEntry("NP.", np);
                    NotepadItemList.Add(remark);
                }
            }
            RaisePropertyChanged("NotepadItemList");
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for the named property. The null check covers the case where
        /// nothing has subscribed yet.
        /// </summary>
        public void RaisePropertyChanged(string aproperty)
        {
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(aproperty));
            }
        }
        #region code for NotepadDataGrid

        /// <summary>
        /// Index of the current notepad row, bound from the grid. The PreviewKeyDown handler reads
        /// it to tell whether Enter was pressed on the last row.
        /// </summary>
        private int npSelectedIndex = 0;

        public int NpSelectedIndex
        {
            get 
            {
                return npSelectedIndex; 
            }
            set 
            {
                if (value != npSelectedIndex)
                {
                    npSelectedIndex = value;
                    RaisePropertyChanged("NpSelectedIndex");
                }
            }
        }

        /// <summary>
        /// Enter on the last notepad row appends a blank 'NP.' row, and Enter on any other row adds
        /// nothing. Enter is always marked handled, so the grid never moves down a row by itself.
        /// Delete on the only remaining row clears its text instead of removing it, so at least one
        /// row always remains.
        /// </summary>
        private void npDataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (npSelectedIndex == NotepadItemList.Count - 1)
                {
                    NotepadItemList.Add(new RemarkEntry("NP.", string.Empty));
                    RaisePropertyChanged("NotepadItemList");
                }
                e.Handled = true;
            }
            else if(e.Key == Key.Delete)
            {
                if (!(NotepadItemList.Count > 1))
                {
                    NotepadItemList[0].Data = string.Empty;
                    e.Handled = true;
                }
            }
        }
        private void EMDRFISubCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
        #endregion
        #region code for diDataGrid

        /// <summary>
        /// Index of the current DI row, bound from the grid in the same way as NpSelectedIndex.
        /// </summary>
        private int diSelectedIndex = 0;

        public int DiSelectedIndex
        {
            get 
            {
                return diSelectedIndex; 
            }
            set 
            {
                if (value != diSelectedIndex)
                {
                    diSelectedIndex = value;
                    RaisePropertyChanged("DiSelectedIndex");
                }
            }
        }
        /// <summary>
        /// Works like the notepad handler, except that Delete on the only DI row is swallowed
        /// without clearing its text.
        /// </summary>
        private void diDataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (diSelectedIndex == DiEntriesItemList.Count - 1)
                {
                    DiEntriesItemList.Add(new RemarkEntry("DI.", string.Empty));
                    RaisePropertyChanged("DiEntriesItemList");
                }
                e.Handled = true;
            }
            else if (e.Key == Key.Delete)
            {
                if (!(DiEntriesItemList.Count > 1))
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Writes both the DI and notepad lists through the active helper, then reloads both from
        /// the helper's configs so the grids show what was stored.
        /// </summary>
        void enterDIs_Click(object sender, RoutedEventArgs e)
        {            
            if (IsElsavanRunning)
            {
                UIHelper.UpdateRemarkEntries(DiEntriesItemList.ToList(), NotepadItemList.ToList());
            }
            else
            {
                UIHelperApolo.UpdateRemarkEntries(DiEntriesItemList.ToList(), NotepadItemList.ToList());
            }            
            GetDIs();
            GetNotepads();
        }


        /// <summary>
        /// Writes both lists through UIHelper, then reloads both lists through GetDIs and
        /// GetNotepads.
        /// </summary>
        void enterNPs_Click(object sender, RoutedEventArgs e)
        {
            UIHelper.UpdateRemarkEntries(DiEntriesItemList.ToList(), NotepadItemList.ToList());
            GetDIs();
            GetNotepads();
        }
        #endregion

        /// <summary>
        /// Shared TextChanged handler for the upper-casing input boxes. It records whether the
        /// change deleted text and strips a leading backspace character left in the text. It then
        /// hands the rest to worker_RunWorkerCompleted through a BackgroundWorker, so the edit in
        /// progress finishes first.
        /// </summary>
        private void textBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (e.Changes != null)
            {
                foreach (var change in e.Changes)
                {
                    if (change.RemovedLength > 0)
                    {
                        isRemoval = true;
                    }
                }
            }
            var control = sender as TextBox;
            if (!string.IsNullOrEmpty(control.Text))
            {
                // A leading '\b' character is cut off and the handler returns. Rewriting Text
                // raises TextChanged again, and that second pass does the upper-casing.
                if (control.Text[0] == '\b')
                {
                    if (control.Text.Length > 1)
                        control.Text = control.Text.Substring(1);
                    else
                        control.Text = string.Empty;
                    return;
                }
            }
            // The worker only sleeps briefly and hands back the same TextBox. BackgroundWorker
            // raises RunWorkerCompleted on the thread that started it, here the UI thread, so the
            // completion handler may touch the control.
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += worker_DoWork;
            worker.RunWorkerAsync(control);
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;
        }
        /// <summary>
        /// Upper-cases the box's text. A single typed character gets the caret placed after it,
        /// unless the change was a deletion. Focus moves to the next control once the text reaches
        /// MaxLength, unless Delete or Backspace was pressed. Both flags are cleared at the end, so
        /// each change is judged on its own.
        /// </summary>
        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            TextBox inputControl = e.Result as TextBox;
            // Assigning the upper-cased text raises TextChanged again, which starts one more
            // worker round for the same box.
            inputControl.Text = inputControl.Text.ToUpper();
            if (inputControl.Text.Length == 1 && inputControl.CaretIndex == 0)
            {
                if (!isRemoval)
                { 
                    inputControl.CaretIndex = 1;
                }
                if (!deleteOrBackSpaceKeyPressed)
                {
                    // Example: with MaxLength 3, typing the third character moves focus to the
                    // next cell, but deleting back down to three characters does not.
                    if (inputControl.MaxLength == inputControl.Text.Length)
                    { TraversalRequest registerDataTemplate = new TraversalRequest(FocusNavigationDirection.Next);
                        inputControl.MoveFocus(registerDataTemplate);
                    }
                }
            }
            else
            {
                if (!deleteOrBackSpaceKeyPressed)
                {
                    if (inputControl.MaxLength == inputControl.Text.Length)
                    { TraversalRequest registerDataTemplate = new TraversalRequest(FocusNavigationDirection.Next);
                        inputControl.MoveFocus(registerDataTemplate);
                    }
                }
            }
            deleteOrBackSpaceKeyPressed = false;
            isRemoval = false;
        }

        /// <summary>
        /// TextChanged handler for the RFI subcode column. It uses the same worker round trip but a
        /// different completion handler.
        /// </summary>
        private void rfiSubCodeTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (e.Changes != null)
            {
                foreach (var change in e.Changes)
                {
                    if (change.RemovedLength > 0)
                    {
                        isRemoval = true;
                    }
                }
            }
            var control = sender as TextBox;
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += worker_DoWork;
            worker.RunWorkerAsync(control);
            worker.RunWorkerCompleted += worker_RunWorkerCompletedForRFISubCodeColumn;
        }

        /// <summary>
        /// After upper-casing, a single-character entry with the caret at 0 moves focus to the next
        /// control at once, whatever MaxLength is. A deletion keeps the caret where it is but still
        /// moves focus.
        /// </summary>
        void worker_RunWorkerCompletedForRFISubCodeColumn(object sender, RunWorkerCompletedEventArgs e)
        {
            TextBox inputControl = e.Result as TextBox;
            inputControl.Text = inputControl.Text.ToUpper();
            if (inputControl.Text.Length == 1 && inputControl.CaretIndex == 0)
            {
                if (!isRemoval)
                {
                    inputControl.CaretIndex = 1;
                }
                TraversalRequest registerDataTemplate = new TraversalRequest(FocusNavigationDirection.Next);
                inputControl.MoveFocus(registerDataTemplate);
            }
            isRemoval = false;
        }

        /// <summary>
        /// Runs on a pool thread and returns its argument unchanged. Its only role is to delay the
        /// completion handler until after the current text change.
        /// </summary>
        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            Thread.Sleep(1);
            e.Result = e.Argument;
        }

        /// <summary>
        /// Rows of the carrier being viewed or edited in the EMDData grid. They are always copies:
        /// carrierList_SelectionChanged copies rows in from emdCarrierData, and the add and select
        /// steps copy them back. Grid edits therefore reach the table only through those steps.
        /// </summary>
        private ObservableCollection<EMDType> eMDItems=null;

        public ObservableCollection<EMDType> EMDItems
        {
            get { return eMDItems; }
            set { eMDItems = value; }
        }
        /// <summary>
        /// Saves the whole carrier table through UIHelper.
        /// </summary>
        void EmdUpdate_Click(object sender, RoutedEventArgs e)
        {
            UIHelper.SaveEMDData(emdCarrierData.ToList<EMDCarrierData>());
        }

        //List of existing or new CarrierData
        private ObservableCollection<EMDCarrierData> emdCarrierData = null;

        /// <summary>
        /// Adds new line or modifies an existing line in the existing emd dataset
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void addCarrierDataButton_Click(object sender, RoutedEventArgs e)
        {
            // Both a code and a name are required. For a new carrier, a code already in the table
            // (exact, case-sensitive match) is refused; otherwise a new entry gets copies of the
            // grid rows. For an edit, the entry whose CodeAndName equals the selected list text
            // gets the new code, the new name and copies of the rows.
            if (!string.IsNullOrEmpty(carrierCode.Text) && !string.IsNullOrEmpty(carrierName.Text))
            {
                if (newEntry)
                {
                    if (null != emdCarrierData)
                    {
                        foreach (EMDCarrierData tempData in emdCarrierData)
                        {
                            if (tempData.Code == carrierCode.Text)
                            {
                                MessageBox.Show("This carrier is already in the list", "EMD-S Generator");
                                return;
                            }
                        }
                    }
                    EMDCarrierData data = new EMDCarrierData();
                    data.Code = carrierCode.Text;
                    data.Name = carrierName.Text;
                    if (null == data.EMDTypes)
                    {
                        data.EMDTypes = new List<EMDType>();
                    }
                    // In the new-carrier flow, this button is enabled only through
                    // CheckUpdateButtonState, which requires rows in EMDItems.
                    foreach (EMDType emd in EMDItems)
                    {
                        EMDType item = new EMDType();
                        item.Code = emd.Code;
                        item.SubCode = emd.SubCode;
                        item.Name = emd.Name;
                        data.EMDTypes.Add(item);
                    }

                    if (null == emdCarrierData)
                    {
                        emdCarrierData = new ObservableCollection<EMDCarrierData>();
                    }

                    emdCarrierData.Add(data);
                }
                else //We are updating the current list
                {
                    // With nothing selected in the list, an edit changes nothing, but the list is
                    // still re-sorted and the form reset below.
                    if (-1 < carrierList.SelectedIndex)
                    {
                        //Update existing item
                        string selectedItem = (string)carrierList.SelectedItem;
                        // The match uses the list text captured before Code and Name are
                        // overwritten, so the entry is found even when its code or name is being
                        // changed.
                        for (int idx = 0; idx < emdCarrierData.Count; idx++)
                        {
                            if (selectedItem == emdCarrierData[idx].CodeAndName)
                            {
                                emdCarrierData[idx].Code = carrierCode.Text;
                                emdCarrierData[idx].Name = carrierName.Text;
                                emdCarrierData[idx].EMDTypes.Clear();
                                foreach (EMDType emd in EMDItems)
                                {
                                    EMDType item = new EMDType();
                                    item.Code = emd.Code;
                                    item.SubCode = emd.SubCode;
                                    item.Name = emd.Name;
                                    emdCarrierData[idx].EMDTypes.Add(item);
                                }
                                break;
                            }
                        }
                    }
                }
                //Sort our collection each time
                List<EMDCarrierData> sortedList = emdCarrierData.ToList<EMDCarrierData>();
                // Sorting uses EMDCarrierData's default comparison. emdCarrierData is then
                // replaced by a new collection, so any earlier reference to the old collection
                // does not see later changes.
                sortedList.Sort();
                emdCarrierData = new ObservableCollection<EMDCarrierData>(sortedList);

                // Same rebuild as in PopulateData; a code repeated by this edit makes
                // Hashtable.Add throw.
                airlineInitials.Clear();
                List<string> carrierNames = new List<string>();
                foreach (EMDCarrierData data in emdCarrierData)
                {
                    carrierNames.Add(data.CodeAndName);
                    airlineInitials.Add(data.Code, string.Empty);
                }
                Carriers = new ObservableCollection<string>(carrierNames);
                carrierList.ItemsSource = Carriers;

                //Clear the boxes since we are done for now
                carrierCode.Text = string.Empty;
                // Returns the form to browse mode: fields emptied and disabled, grid read-only,
                // list enabled with no selection, and only the New button enabled.
                carrierName.Text = string.Empty;
                EMDItems = null;
                addCarrierDataButton.IsEnabled = false;
                removeCarrierDataButton.IsEnabled = false;
                updateCarrierDataButton.IsEnabled = false;
                newCarrierButton.IsEnabled = true;
                RaisePropertyChanged("EMDItems");
                RaisePropertyChanged("Carriers");
                carrierList.IsEnabled = true;
                carrierCode.IsEnabled = false;
                carrierName.IsEnabled = false;
                EMDData.IsReadOnly = true;
                carrierList.SelectedIndex = -1;
                ignoreButton.IsEnabled = false;
            }
        }

        /// <summary>
        /// CodeAndName of the carrier whose rows are in the grid, or empty when none is shown.
        /// carrierList_SelectionChanged uses it to write the grid rows back into that carrier
        /// before loading another.
        /// </summary>
        private string currentlySelectedCarrierDataItem = string.Empty;
        /// <summary>
        /// Switches the selected carrier into edit mode. The list is disabled, so the selection
        /// cannot change until Add saves or Ignore cancels.
        /// </summary>
        void updateCarrierDataButton_Click(object sender, RoutedEventArgs e)
        {
            if (-1 < carrierList.SelectedIndex)
            {
                currentlySelectedCarrierDataItem = string.Empty;
                carrierCode.IsEnabled = true;
                carrierName.IsEnabled = true;
                EMDData.IsReadOnly = false;
                carrierList.IsEnabled = false;
                addCarrierDataButton.IsEnabled = true;
                removeCarrierDataButton.IsEnabled = false;
                updateCarrierDataButton.IsEnabled = false;
                newCarrierButton.IsEnabled = false;
                ignoreButton.IsEnabled = true;
                newEntry = false;
            }
        }

        /// <summary>
        /// After the user confirms, resets the form and removes the first table entry whose
        /// CodeAndName equals the selected list text. It then rebuilds the carrier list box.
        /// </summary>
        void removeCarrierDataButton_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("Are you sure you want to remove this carrier?", "EMD-S Generator", MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Yes)
            {
                newEntry = false;
                carrierCode.IsEnabled = false;
                carrierName.IsEnabled = false;
                carrierCode.Text = string.Empty;
                carrierName.Text = string.Empty;
                EMDData.IsReadOnly = true;
                carrierList.IsEnabled = true;
                currentlySelectedCarrierDataItem = string.Empty;
                addCarrierDataButton.IsEnabled = false;
                removeCarrierDataButton.IsEnabled = true;
                updateCarrierDataButton.IsEnabled = false;
                newCarrierButton.IsEnabled = true;
                ignoreButton.IsEnabled = false;
                if (!addCarrierDataButton.IsEnabled)
                {
                    if (-1 < carrierList.SelectedIndex)
                    {
                        string selectedItem = (string)carrierList.SelectedItem;
                        
                        for (int arrayIdx = 0; arrayIdx < emdCarrierData.Count; arrayIdx++)
                        {
                            if (emdCarrierData[arrayIdx].CodeAndName == selectedItem)
                            {
                                emdCarrierData.RemoveAt(arrayIdx);
                                break;
                            }
                        }
                        // Only the list box items are rebuilt; the remaining entries keep their
                        // order.
                        List<string> carrierNames = new List<string>();
                        foreach (EMDCarrierData data in emdCarrierData)
                        {
                            carrierNames.Add(data.CodeAndName);
                        }
                        Carriers = new ObservableCollection<string>(carrierNames);
                        carrierList.ItemsSource = Carriers;
                        RaisePropertyChanged("Carriers");
                    }
                }
                // EMDItems is replaced with an empty collection and the change is announced.
                EMDItems = new ObservableCollection<EMDType>(new List<EMDType>());
                RaisePropertyChanged("EMDItems");
                carrierList.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Selection changed for the Airline Carrier dataset
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void carrierList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Before loading the newly selected carrier, the rows now in EMDData are copied back
            // into the carrier named by currentlySelectedCarrierDataItem, so edits typed into the
            // grid are kept when the selection moves. The new carrier's rows are then copied into
            // a fresh EMDItems, which is bound to the grid.
            if (-1 < carrierList.SelectedIndex)
            {
                // An empty name matches no entry unless some entry's CodeAndName is itself empty,
                // so in that case nothing is written back.
                if (null != currentlySelectedCarrierDataItem)
                {
                    for (int idx = 0; idx < emdCarrierData.Count; idx++)
                    {
                        if ((emdCarrierData[idx].CodeAndName == currentlySelectedCarrierDataItem))
                        {
                            if (null != EMDData.ItemsSource) // make sure there's something to save
                            {
                                emdCarrierData[idx].EMDTypes.Clear();
                                foreach (EMDType emd in EMDData.ItemsSource)
                                {
                                    EMDType item = new EMDType();
                                    item.Code = emd.Code;
                                    item.SubCode = emd.SubCode;
                                    item.Name = emd.Name;
                                    emdCarrierData[idx].EMDTypes.Add(item);
                                }
                            }
                            break;
                        }
                    }
                }
                currentlySelectedCarrierDataItem = string.Empty;
                // Looks up the entry by its display text and loads the first one with that
                // CodeAndName.
                string selectedItem = (string)carrierList.SelectedItem;
                for (int idx = 0; idx < emdCarrierData.Count; idx++)
                {
                    if (emdCarrierData[idx].CodeAndName == selectedItem)
                    {
                        currentlySelectedCarrierDataItem = emdCarrierData[idx].CodeAndName;
                        carrierCode.Text = emdCarrierData[idx].Code;
                        carrierName.Text = emdCarrierData[idx].Name;
                        // The rows are copied, so grid edits do not touch the table until they are
                        // written back.
                        List<EMDType> copyList = new List<EMDType>();
                        foreach (EMDType emd in emdCarrierData[idx].EMDTypes)
                        {
                            EMDType item = emd;
                            EMDType anotherItem = new EMDType();
                            anotherItem.Code = item.Code;
                            anotherItem.SubCode = item.SubCode;
                            anotherItem.Name = item.Name;
                            copyList.Add(anotherItem);
                        }
                        EMDItems = new ObservableCollection<EMDType>(copyList);
                        EMDData.ItemsSource = EMDItems;
                        break;
                    }
                }
                updateCarrierDataButton.IsEnabled = true;
                removeCarrierDataButton.IsEnabled = true;
            }
            else
            {
                // When the selection is cleared, the grid rows are still saved back into the
                // carrier that was shown.
                if (null != currentlySelectedCarrierDataItem)
                {
                    for (int idx = 0; idx < emdCarrierData.Count; idx++)
                    {
                        if ((emdCarrierData[idx].CodeAndName == currentlySelectedCarrierDataItem))
                        {
                            if (null != EMDData.ItemsSource) // make sure there's something to save
                            {
                                emdCarrierData[idx].EMDTypes.Clear();
                                foreach (EMDType emd in EMDData.ItemsSource)
                                {
                                    EMDType item = emd;
                                    EMDType anotherItem = new EMDType();
                                    anotherItem.Code = item.Code;
                                    anotherItem.SubCode = item.SubCode;
                                    anotherItem.Name = item.Name;
                                    emdCarrierData[idx].EMDTypes.Add(anotherItem);
                                }
                            }
                            break;
                        }
                    }
                }
                updateCarrierDataButton.IsEnabled = false;
                removeCarrierDataButton.IsEnabled = false;
                currentlySelectedCarrierDataItem = string.Empty;
            }
            // Without both read and write rights on the data folder, every edit button is disabled
            // again, overriding whatever the branches above enabled.
            if (!isInRoleWithReadAccess || !isInRoleWithWriteAccess)
            {
                newCarrierButton.IsEnabled = false;
                addCarrierDataButton.IsEnabled = false;
                updateCarrierDataButton.IsEnabled = false;
                removeCarrierDataButton.IsEnabled = false;
                ignoreButton.IsEnabled = false;
            }
        }

        /// <summary>
        /// Starts a new carrier: clears the form, gives the grid one blank row to type into, and
        /// disables the list until Add or Ignore.
        /// </summary>
        void newCarrierButton_Click(object sender, RoutedEventArgs e)
        {
            currentlySelectedCarrierDataItem = string.Empty;
            carrierCode.IsEnabled = true;
            carrierName.IsEnabled = true;
            carrierCode.Text = string.Empty;
            carrierName.Text = string.Empty;
            EMDItems = new ObservableCollection<EMDType>(new List<EMDType>());
            EMDItems.Add(new EMDType());
            //Now enable for editing the datagrid
            EMDData.IsReadOnly = false;
            RaisePropertyChanged("EMDItems");
            carrierList.IsEnabled = false;
            addCarrierDataButton.IsEnabled = true;
            removeCarrierDataButton.IsEnabled = false;
            updateCarrierDataButton.IsEnabled = false;
            newCarrierButton.IsEnabled = false;
            ignoreButton.IsEnabled = true;
            carrierCode.Focus();
            newEntry = true;
            // With an empty code and name, the Add button starts disabled; the TextChanged
            // handlers enable it once both are filled.
            CheckUpdateButtonState();
        }

        /// <summary>
        /// On close, and only when a carrier table was loaded, saves the checkbox choices to the
        /// executable's config file and saves the carrier table through UIHelper; config failures
        /// are ignored. isAppClosing is set before RefreshSmartPoint, so an issued EMD also
        /// triggers the EMDL entry.
        /// </summary>
        void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (null != emdCarrierData)
            {
                try
                {
                    Process curProc = Process.GetCurrentProcess();
                    if (Process.GetProcessesByName(curProc.ProcessName).Length > 0)
                    {
                        string applicationFilepath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                        System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(applicationFilepath);
                            // The Settings indexer returns null for a missing key, so a config
                            // without InsertOSI or AddDIRemarks throws here, and the catch skips
                            // the save.
                            config.AppSettings.Settings["InsertOSI"].Value = InsertOSICheckbox.IsChecked.ToString();
                            config.AppSettings.Settings["AddDIRemarks"].Value = AddDIRemarksCheckbox.IsChecked.ToString();
                            config.Save();
                    }
                }
                catch (Exception)
                {
                }
                UIHelper.SaveEMDData(emdCarrierData.ToList<EMDCarrierData>());
            }
            isAppClosing = true;
            RefreshSmartPoint();
        }

        /// <summary>
        /// Leaving the name box moves focus into the EMD rows grid, so data entry flows from the
        /// carrier name on to its codes.
        /// </summary>
        private void carrierName_LostFocus(object sender, RoutedEventArgs e)
        {
            EMDData.Focus();
        }

        /// <summary>
        /// Cancels new or edit mode and resets the form. currentlySelectedCarrierDataItem is
        /// emptied first, so the deselection at the end writes no grid rows back into the table.
        /// </summary>
        void ignoreButton_Click(object sender, RoutedEventArgs e)
        {
            currentlySelectedCarrierDataItem = string.Empty;
            carrierCode.IsEnabled = false;
            carrierName.IsEnabled = false;
            carrierCode.Text = string.Empty;
            carrierName.Text = string.Empty;
            //Now make the datagrid readonly
            EMDData.IsReadOnly = true;
            RaisePropertyChanged("EMDItems");
            carrierList.IsEnabled = true;
            addCarrierDataButton.IsEnabled = false;
            removeCarrierDataButton.IsEnabled = false;
            updateCarrierDataButton.IsEnabled = false;
            newCarrierButton.IsEnabled = true;
            ignoreButton.IsEnabled = false;
            carrierCode.Focus();
            newEntry = false;
            EMDItems = new ObservableCollection<EMDType>(new List<EMDType>());
            RaisePropertyChanged("EMDItems");
            carrierList.SelectedIndex = -1;
        }

        /// <summary>
        /// Returns List of FirstName and LastNameCombinations for the Passanger names and create Copy of Passenger Lists
        /// </summary>
        /// <param name="segment"></param>
        /// <returns></returns>
        private ObservableCollection<SelectedPassenger> GetPassengerListWithTicket(Gridbound segment)
        {
            // Builds a fresh passenger list for one segment, with every passenger selected and
            // group entries left out. As a side effect, each Person's TicketCode is set from
            // GetTicketCode on the booking's own object. The display name gains '-ETKT' when a
            // code was found.
            BookingFile file = null;
            if (IsElsavanRunning)
            {
                file = UIHelper.CurrentBooking;
            }
            else
            {
                file = UIHelperApolo.CurrentBooking;
            }
            ObservableCollection<SelectedPassenger> list = new ObservableCollection<SelectedPassenger>();
            foreach (Person person in file.Passengers)
            {
                if (!person.IsGroup)
                {
                    string fullPersonName = person.LastName + "\\" + person.FirstName;
                    person.TicketCode = GetTicketCode(file, segment, person);
                    SelectedPassenger sPerson = new SelectedPassenger();
                    sPerson.IsSelected = true;
                    sPerson.AssociatedPerson = person;
                    sPerson.Name = person.TicketCode == null ? fullPersonName : fullPersonName + "-ETKT";
                    list.Add(sPerson);
                }
            }
            return list;
        }

        /// <summary>
        /// Rebuilds the passenger list and the RFI lists for the chosen air segment. Carrier table
        /// entries are picked by the segment's carrier and its plating carrier, as the example
        /// below shows.
        /// </summary>
        private void SegmentsGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RFICombo.ItemsSource = null;
            RFICombo.SelectedIndex = 0;
            EMDRFISubCombo.ItemsSource = null;
            EMDRFISubCombo.SelectedIndex = 0;
            if (SegmentsGrid.SelectedIndex > -1)
            {
                Gridbound segment = SegmentsGrid.SelectedItem as Gridbound;
                // The passenger list is rebuilt for each segment, so earlier ticking is lost when
                // the segment changes.
                SelectedPassengerList = GetPassengerListWithTicket(segment);
                SelectedPassengerListbox.ItemsSource = SelectedPassengerList;                
                string carrier = segment.Carrier;
                List<string> RFICodeList = new List<string>();
                List<string> RFISubCodeDropdownList = new List<string>();
                Hashtable hashtable = new Hashtable();
                string platingCxr = string.Empty;
                // Takes the plating carrier from the first relation for this carrier; it stays
                // empty when there is none.
                foreach (var item in platingCarrierRelations)
                {
                    if (item.AssociatedCarrier == carrier)
                    {
                        platingCxr = item.PlatingCarrier;
                        break;
                    }
                }
                // The first pass accepts an entry whose code is the segment's carrier, provided
                // that carrier is also its own plating carrier or has no plating carrier. Example:
                // carrier XX with no relation, or XX plated by XX, uses the XX entry. XX plated by
                // YY matches nothing here, and the second pass uses the YY entry instead.
                for (int carrierIndex = 0; carrierIndex < emdCarrierData.Count; carrierIndex++)
                {
                    if (emdCarrierData[carrierIndex].Code == carrier && emdCarrierData[carrierIndex].Code==platingCxr
                        || emdCarrierData[carrierIndex].Code == carrier && string.IsNullOrEmpty(platingCxr))
                    {
                        if (null != emdCarrierData[carrierIndex].EMDTypes && emdCarrierData[carrierIndex].EMDTypes.Count > 0)
                        {
                            for (int rfiCodeIndex = 0; rfiCodeIndex < emdCarrierData[carrierIndex].EMDTypes.Count; rfiCodeIndex++)
                            {
                                // The hashtable removes repeated RFI codes, but every subcode row
                                // is listed, in the form 'SubCode - Name' that AddSVCButton_Click
                                // splits back apart.
                                if (!hashtable.ContainsKey(emdCarrierData[carrierIndex].EMDTypes[rfiCodeIndex].Code))
                                {
                                    RFICodeList.Add(emdCarrierData[carrierIndex].EMDTypes[rfiCodeIndex].Code);
                                    hashtable.Add(emdCarrierData[carrierIndex].EMDTypes[rfiCodeIndex].Code,string.Empty);
                                }                               
                                
                                RFISubCodeDropdownList.Add(emdCarrierData[carrierIndex].EMDTypes[rfiCodeIndex].SubCode + " - " + emdCarrierData[carrierIndex].EMDTypes[rfiCodeIndex].Name);
                            }
                        }

                        // Thanks to the break, binding happens only for the first matching entry.
                        RFICombo.ItemsSource = RFICodeList;
                        EMDRFISubCombo.ItemsSource = RFISubCodeDropdownList;
                        EMDRFISubCombo.SelectedIndex = 0;
                        break;
                    }

                }
                // The plating carrier's entry is tried only when the first pass found no entry.
                if (null == RFICombo.ItemsSource)
                {
                    if (!string.IsNullOrEmpty(platingCxr))
                    {
                        for (int carrierIndex = 0; carrierIndex < emdCarrierData.Count; carrierIndex++)
                        {
                            if (emdCarrierData[carrierIndex].Code == platingCxr)
                            {
                                if (null != emdCarrierData[carrierIndex].EMDTypes && emdCarrierData[carrierIndex].EMDTypes.Count > 0)
                                {
                                    for (int rfiCodeIndex = 0; rfiCodeIndex < emdCarrierData[carrierIndex].EMDTypes.Count; rfiCodeIndex++)
                                    {
                                        if (!hashtable.ContainsKey(emdCarrierData[carrierIndex].EMDTypes[rfiCodeIndex].Code))
                                        {
                                            RFICodeList.Add(emdCarrierData[carrierIndex].EMDTypes[rfiCodeIndex].Code);
                                            hashtable.Add(emdCarrierData[carrierIndex].EMDTypes[rfiCodeIndex].Code, string.Empty);
                                        }

                                        RFISubCodeDropdownList.Add(emdCarrierData[carrierIndex].EMDTypes[rfiCodeIndex].SubCode + " - " + emdCarrierData[carrierIndex].EMDTypes[rfiCodeIndex].Name);
                                    }
                                }

                                RFICombo.ItemsSource = RFICodeList;
                                EMDRFISubCombo.ItemsSource = RFISubCodeDropdownList;
                                EMDRFISubCombo.SelectedIndex = 0;
                                break;
                            }

                        }
                    }
                }                
            }
        }

        /// <summary>
        /// Narrows the subcode list to the rows with the chosen RFI code. The table entry is looked
        /// up by the segment's own Carrier only; when no entry has that code, the subcode list
        /// stays cleared.
        /// </summary>
        private void RFICombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            EMDRFISubCombo.ItemsSource = null;
            EMDRFISubCombo.SelectedIndex = 0;
            if (RFICombo.SelectedIndex > -1)
            {
                if (SegmentsGrid.SelectedIndex > -1)
                {
                    Gridbound segment = SegmentsGrid.SelectedItem as Gridbound;
                    string carrier = segment.Carrier;
                    List<string> RFISubCodeList = new List<string>();
                    string tempRFICode = (string)RFICombo.SelectedItem;
                    for (int carrierIndex = 0; carrierIndex < emdCarrierData.Count; carrierIndex++)
                    {
                        if (emdCarrierData[carrierIndex].Code == carrier)
                        {
                            if (null != emdCarrierData[carrierIndex].EMDTypes && emdCarrierData[carrierIndex].EMDTypes.Count > 0)
                            {
                                for (int rfiCodeIndex = 0; rfiCodeIndex < emdCarrierData[carrierIndex].EMDTypes.Count; rfiCodeIndex++)
                                {
                                    if (emdCarrierData[carrierIndex].EMDTypes[rfiCodeIndex].Code == tempRFICode)
                                    {
                                        RFISubCodeList.Add(emdCarrierData[carrierIndex].EMDTypes[rfiCodeIndex].SubCode + " - " + emdCarrierData[carrierIndex].EMDTypes[rfiCodeIndex].Name);
                                    }
                                }
                            }
                            EMDRFISubCombo.ItemsSource = RFISubCodeList;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks whether CarriersAndRFIInfo.xml already exists in the given folder and, if it
        /// does, asks before saving. The save itself goes through the helper's SaveEMDData, which
        /// receives the table but not the folder.
        /// </summary>
        private void UpdateEMDData(string dialogSelectedPath)
        {
            string fileLookFor = "CarriersAndRFIInfo.xml";

            //In case of saving the file first time in the default location.
            bool doesFileExist = FindFile(dialogSelectedPath, fileLookFor);
            if (!doesFileExist)
            {
                if (null != emdCarrierData)
                {
                    if (IsElsavanRunning)
                    {
                        UIHelper.SaveEMDData(emdCarrierData.ToList<EMDCarrierData>());
                    }
                    else
                    {
                        UIHelperApolo.SaveEMDData(emdCarrierData.ToList<EMDCarrierData>());
                    }
                }
            }
            else
            {
                bool okToUpdateFile = false;
                MessageBoxResult mbr = MessageBox.Show("Do you wish to overwrite the carrier data that already exists in this location?", "EMD-S Generator", MessageBoxButton.OKCancel);
                if (mbr == MessageBoxResult.OK)
                {
                    okToUpdateFile = true;
                }

                if (okToUpdateFile)
                {
                    if (null != emdCarrierData)
                    {
                        if (IsElsavanRunning)
                        {
                            UIHelper.SaveEMDData(emdCarrierData.ToList<EMDCarrierData>());
                        }
                        else
                        {
                            UIHelperApolo.SaveEMDData(emdCarrierData.ToList<EMDCarrierData>());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reports whether any file directly in the folder has a path ending with the given name.
        /// Example: looking for 'a.xml' also matches 'data.xml'. Directory.GetFiles throws when the
        /// folder does not exist.
        /// </summary>
        private static bool FindFile(string dialogSelectedPath,string fileToLookFor)
        {
            bool fileFound = false;
            string[] files = System.IO.Directory.GetFiles(dialogSelectedPath);
            if (files != null && files.Length > 0)
            {
                for (int i = 0; i < files.Length; i++)
                {
                    if (files[i].EndsWith(fileToLookFor))
                    {
                        fileFound = true;
                        break;
                    }
                }
            }
            return fileFound;
        }

        /// <summary>
        /// Same pattern as UpdateEMDData, but for EMDConfiguration.xml, and it writes the DI and
        /// notepad lists through the helper.
        /// </summary>
        private void UpdateDiNpData(string dialogSelectedPath)
        {
            string fileLookFor = "EMDConfiguration.xml";
            //If the file does not exist at the location. No need to replace the file.
            bool doesFileExist = FindFile(dialogSelectedPath, fileLookFor);
            if (!doesFileExist)
            {
                if (IsElsavanRunning)
                {
                    UIHelper.UpdateRemarkEntries(DiEntriesItemList.ToList(), NotepadItemList.ToList());
                }
                else
                {
                    UIHelperApolo.UpdateRemarkEntries(DiEntriesItemList.ToList(), NotepadItemList.ToList());
                }
            }
            else
            {
                bool okToUpdate = false;
                MessageBoxResult mbr = MessageBox.Show("Do you wish to overwrite the notepad and DI data that already exists in this location?", "EMD-S Generator", MessageBoxButton.OKCancel);
                if (mbr == MessageBoxResult.OK)
                {
                    okToUpdate = true;
                }

                if (okToUpdate)
                {
                    if (IsElsavanRunning)
                    {
                        UIHelper.UpdateRemarkEntries(DiEntriesItemList.ToList(), NotepadItemList.ToList());
                    }
                    else
                    {
                        UIHelperApolo.UpdateRemarkEntries(DiEntriesItemList.ToList(), NotepadItemList.ToList());
                    }
                }
            }
        }

        /// <summary>
        /// Checks read and write rights on the RFI data folder. New is enabled only when both are
        /// granted; otherwise every carrier edit button is disabled. An empty folder setting skips
        /// the check and keeps the previous flags.
        /// </summary>
        private void CheckForAccess()
        {
            if (!string.IsNullOrEmpty(Properties.Settings.Default.XmlRFIFileLocation))
            {
                isInRoleWithReadAccess = false;
                isInRoleWithWriteAccess = false;
                UserHasDirectoryAccessRights(Properties.Settings.Default.XmlRFIFileLocation, out isInRoleWithReadAccess, out isInRoleWithWriteAccess);
                if (!isInRoleWithReadAccess || !isInRoleWithWriteAccess)
                {                    
                    newCarrierButton.IsEnabled = false;
                    addCarrierDataButton.IsEnabled = false;
                    updateCarrierDataButton.IsEnabled = false;
                    removeCarrierDataButton.IsEnabled = false;
                    ignoreButton.IsEnabled = false;
                }
                else
                {
                    newCarrierButton.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Tests the rights on a path and returns read access for mode 'r' or write access for mode
        /// 'w'. It overwrites the window's isInRoleWithReadAccess and isInRoleWithWriteAccess
        /// fields, which also gate carrier editing. Any exception, such as one for a missing
        /// folder, yields false, and an empty path leaves both flags false.
        /// </summary>
        private bool CheckNetworkAccess(string nwrkPath, char chkWR)
        {
            isInRoleWithReadAccess = false;
            isInRoleWithWriteAccess = false;
            try
            {
                if (!string.IsNullOrEmpty(nwrkPath))
                    UserHasDirectoryAccessRights(nwrkPath, out isInRoleWithReadAccess, out isInRoleWithWriteAccess);

                switch (chkWR)
                {
                    case 'r':
                        btnBrowseFolderEnabled = isInRoleWithReadAccess;
                        break;
                    case 'w':
                        btnBrowseFolderEnabled = isInRoleWithWriteAccess;
                        break;
                }
            }
            catch (Exception)
            {
                btnBrowseFolderEnabled = false;
            }
            return btnBrowseFolderEnabled;
        }
        /// <summary>
        /// Walks the folder's explicit and inherited access rules for NT accounts. Each flag is set
        /// when a rule carrying any read or write bit applies to an account or group the current
        /// Windows identity is in. An applying Deny rule returns at once, keeping only what earlier
        /// rules set. Access denied while reading the ACL leaves both flags false, and other
        /// exceptions reach the caller.
        /// </summary>
        public static void UserHasDirectoryAccessRights(string path, out bool isInRoleWithReadAccess, out bool isInRoleWithWriteAccess)
        {
            isInRoleWithReadAccess = false;
            isInRoleWithWriteAccess = false;
            try
            {
                DirectoryInfo dInfo = new DirectoryInfo(path);
                DirectorySecurity dSecurity = dInfo.GetAccessControl();
                AuthorizationRuleCollection dAccessRules = dSecurity.GetAccessRules(true, true, typeof(System.Security.Principal.NTAccount));

                WindowsIdentity identity = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = new WindowsPrincipal(identity);
                FileSystemRights readRights = FileSystemRights.Read;
                FileSystemRights writeRights = FileSystemRights.Write;

                foreach (System.Security.AccessControl.AuthorizationRule currentRule in dAccessRules)
                {
                    FileSystemAccessRule fileAccessRule = currentRule as FileSystemAccessRule;
                    if (fileAccessRule == null)
                        continue;

                    // Read and Write are multi-bit masks, so a rule sharing any single bit counts.
                    // Example: a rule granting only ReadData still sets the read flag.
                    if ((fileAccessRule.FileSystemRights & readRights) > 0)
                    {
                        var ntAccount = currentRule.IdentityReference as NTAccount;
                        if (ntAccount == null)
                            continue;

                        if (principal.IsInRole(ntAccount.Value))
                        {
                            // Returning on the first Deny that applies means later rules in the
                            // collection are never examined.
                            if (fileAccessRule.AccessControlType == AccessControlType.Deny)
                                return;
                            isInRoleWithReadAccess = true;
                        }
                    }
                    if ((fileAccessRule.FileSystemRights & writeRights) > 0)
                    {
                        var ntAccount = currentRule.IdentityReference as NTAccount;
                        if (ntAccount == null)
                            continue;

                        if (principal.IsInRole(ntAccount.Value))
                        {
                            if (fileAccessRule.AccessControlType == AccessControlType.Deny)
                                return;
                            isInRoleWithWriteAccess = true;
                        }
                    }
                    // Stops once both rights are found, so a Deny rule later in the list is not
                    // reached.
                    if (isInRoleWithReadAccess && isInRoleWithWriteAccess)
                        break;
                }
            }
            catch (UnauthorizedAccessException)
            {
            }
        }


        private void DisplayHelp(object sender, System.Windows.RoutedEventArgs e)
        {
            HelpWindow helpWindow = new HelpWindow();
            helpWindow.ShowDialog();
        }

        /// <summary>
        /// Only typing counts here. Programmatic text changes, such as clearing the form, happen
        /// without keyboard focus and are ignored.
        /// </summary>
        private void carrierCode_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (carrierCode.IsKeyboardFocused)
            {
                CheckUpdateButtonState();
            }
        }

        private void carrierName_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (carrierName.IsKeyboardFocused)
            {
                CheckUpdateButtonState();
            }
        }
        /// <summary>
        /// Add is enabled only when there is a code, a name and at least one EMD row.
        /// </summary>
        private void CheckUpdateButtonState()
        {
            if (carrierName.Text.Length > 0 && carrierCode.Text.Length > 0 && (null != EMDItems && EMDItems.Count > 0))
            {
                addCarrierDataButton.IsEnabled = true;
            }
            else
            {
                addCarrierDataButton.IsEnabled = false;
            }
        }

        /// <summary>
        /// Keyboard handler for the cells of the EMD rows grid. Enter appends a blank row and
        /// starts editing its first column. Delete or Backspace in an empty cell steps back: to the
        /// previous column of the same row; from the first column to column 2 of the row above,
        /// dropping empty rows on the way; or from the first row to the carrier name box.
        /// </summary>
        private void EnterClicked(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                EMDItems.Add(new EMDType());
                RaisePropertyChanged("EMDItems");
                // After the Add above, Items.Count minus one is the row just added.
                int lastIndex = EMDData.Items.Count;
                if (lastIndex > 0)
                    lastIndex--;
                EMDData.SelectedItem = EMDData.Items[lastIndex];
                EMDData.ScrollIntoView(EMDData.Items[lastIndex]);
                // start to edit it
                EMDData.CommitEdit();
                EMDData.CurrentCell = new DataGridCellInfo(EMDData.Items[lastIndex], EMDData.Columns[0]);
                EMDData.SelectedIndex = lastIndex;
                EMDData.BeginEdit();
                e.Handled = true;
            }
            else if (e.Key == Key.Delete || e.Key == Key.Back)
            {
                deleteOrBackSpaceKeyPressed = true;
                var control = sender as TextBox;
                if (control.Text.Length == 0)
                {
                    int selectedIndex = EMDData.SelectedIndex;
                    // No selection with a single row is treated as row 0.
                    if (-1 == selectedIndex && EMDItems.Count == 1)
                    {
                        EMDData.SelectedIndex = 0;
                        selectedIndex = 0;
                    }
                    // idx is the current cell's display column; from column 0 it jumps to column 2
                    // of the row above.
                    int idx = EMDData.CurrentCell.Column.DisplayIndex;
                    if (idx == 0)
                    {
                        idx = 2;
                        if (selectedIndex == 0)
                        {
                            carrierName.Focus();
                            e.Handled = true;
                        }
                        else
                        {
                            EMDData.CommitEdit();
                            bool itemRemoved = false;
                            // Every row whose code, name and subcode are all empty is removed,
                            // walking backwards so that removals do not shift rows still to be
                            // checked. Example: with three rows and the last one blank, it is
                            // removed, selectedIndex becomes 2, and editing moves to row 1, column
                            // 2.
                            for (int i = EMDItems.Count - 1; i >= 0; i--)
                            {
                                if (string.IsNullOrEmpty(EMDItems[i].Code) && string.IsNullOrEmpty(EMDItems[i].Name) && string.IsNullOrEmpty(EMDItems[i].SubCode))
                                {
                                    EMDItems.RemoveAt(i);
                                    itemRemoved = true;
                                }
                            }
                            if (itemRemoved)
                            {
                                RaisePropertyChanged("EMDItems");
                                selectedIndex = EMDData.Items.Count;
                            }
                            EMDData.CurrentCell = new DataGridCellInfo(EMDData.Items[selectedIndex - 1], EMDData.Columns[idx]);
                            EMDData.BeginEdit();
                            e.Handled = true;
                            EMDData.SelectedIndex = selectedIndex - 1;
                        }
                    }
                    else
                    {
                        EMDData.CommitEdit();
                        // From any later column, editing moves one column left in the same row.
                        EMDData.CurrentCell = new DataGridCellInfo(EMDData.Items[selectedIndex], EMDData.Columns[(idx - 1)]);
                        e.Handled = true;
                    }
                }
            }
        }
        /// <summary>
        /// Decides whether a ticket's terminal display shows this segment as an OPEN or ARPT
        /// coupon, and reads the passenger name from the same reply. It sends '*TE/' plus the
        /// ticket number, with askForOverlap set only for that call. Coupon lines are then matched
        /// on carrier, flight, date and city pair. Returns true on the first matching coupon and
        /// false otherwise.
        /// </summary>
        private bool TicketContainsSegment(Gridbound segment, out string paxName, string tktNumber)
        {
            bool hasSegment = false;
            try
            {
                paxName = string.Empty;
                if (null != segment)
                {
                    bool print = true;
                    
                    List<string> passDetails = null;
                    if (IsElsavanRunning)
                    {
                        UIHelper.askForOverlap = true;
                        passDetails = UIHelper.SendTerminalCommand("*TE/" + tktNumber);
                        UIHelper.askForOverlap = false;
                    }
                    else
                    {
                        UIHelperApolo.askForOverlap = true;
                        passDetails = UIHelperApolo.SendTerminalCommand("*TE/" + tktNumber);
                        UIHelperApolo.askForOverlap = false;
                    }
                    if (passDetails != null && passDetails.Count > 0)
                    {

                        // First pass: a line starting with '----' plus the ticket's last three
                        // digits turns matching off until the second pass reaches that line again.
                        // Example: a ticket ending 789 looks for '----789'.
                        foreach (string pax in passDetails)
                        {
                            string str1 = pax;
                            if (str1.StartsWith("----"))
                            {
                                string str2 = string.Empty;
                                if(!string.IsNullOrEmpty(tktNumber))
                                    str2="----"+tktNumber.Substring(tktNumber.Length - 3);
                                if (str1.StartsWith(str2))
                                {
                                    print = false;
                                }
                            }
                        }

                        // Second pass, line by line: coupon lines count only while print is true,
                        // and 'NAME:' lines set paxName. A '----' line for this ticket switches
                        // matching on, and one for any other ticket ends the search with false.
                        foreach (string pax in passDetails)
                        {
                            string str1 = pax;

                            string remStr1 = str1.TrimStart();
                            if ((remStr1.StartsWith("OPEN") || remStr1.StartsWith("ARPT")) && print)
                            {
                                // Drops the four-letter status, then requires the carrier code,
                                // then the flight number.
                                remStr1 = remStr1.Substring(4).TrimStart();

                                if (remStr1.StartsWith(segment.Carrier))
                                {
                                    remStr1 = remStr1.Substring(segment.Carrier.Length).TrimStart();
                                }
                                else continue;

                                // A flight printed with a leading zero is compared against the
                                // last Flight.Length of its four characters. Example: flight '45'
                                // against '0045' compares '45', and the four characters are then
                                // skipped.
                                if (remStr1.StartsWith("0"))
                                {
                                    string str = remStr1.Substring(4 - segment.Flight.Length, segment.Flight.Length).TrimStart();
                                    if (str == segment.Flight)
                                    {
                                        remStr1 = remStr1.Substring(4).TrimStart();
                                    }
                                    else continue;
                                }
                                else
                                {
                                    if (remStr1.StartsWith(segment.Flight))
                                    {
                                        remStr1 = remStr1.Substring(segment.Flight.Length).TrimStart();
                                    }
                                    else continue;
                                }

                                remStr1 = remStr1.TrimStart();
                                // Skips the next word after the flight and then expects the date.
                                // IndexOf returns -1 when no space follows, and Substring(-1)
                                // throws.
                                int ind = remStr1.IndexOf(" ");
                                remStr1 = remStr1.Substring(ind).TrimStart();
                                string searchdatestring = string.Empty;
                                // Elsavan replies are matched on OriginalDate, Apollo replies on
                                // the displayed Date.
                                if (IsElsavanRunning)
                                {
                                    searchdatestring = segment.OriginalDate;
                                }
                                else
                                {
                                    searchdatestring = segment.Date;
                                }
                                if (remStr1.StartsWith(searchdatestring))
                                {
                                    remStr1 = remStr1.Substring(searchdatestring.Length).TrimStart();
                                }
                                else continue;

                                // Origin and destination are matched as one run of text with no
                                // gap. Example: origin AAA and destination BBB need 'AAABBB'.
                                if (remStr1.StartsWith(segment.Origin + segment.Destination))
                                {
                                    return true;
                                }
                                else continue;
                            }
                            else if (str1.Contains("NAME:"))
                            {
                                // paxName is everything after 'NAME:', trimmed; later NAME: lines
                                // overwrite it.
                                paxName = str1.Substring(str1.IndexOf("NAME:") + 5).Trim();
                            }
                            else if (str1.StartsWith("----"))
                            {
                                string str2 = string.Empty;
                                if (!string.IsNullOrEmpty(tktNumber))
                                    str2 = "----" + tktNumber.Substring(tktNumber.Length - 3);
                                if (str1.StartsWith(str2))
                                {
                                    print = true;
                                }
                                else return false;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // The catch rethrows unchanged, so the caller sees any failure from the terminal
                // call or the string slicing.
                throw;
            }
            return hasSegment;
        }
        /// <summary>
        /// Rebuilds the ticket/passenger list for the SVC row chosen on the Issue tab. When tickets
        /// exist, each ticket whose display covers the row's segment is tested against the
        /// booking's SVC segment with the same number. A group-deposit subcode yields one group
        /// pair without a ticket and forces Insert OSI on. Otherwise the name after '/NM-' must
        /// start with the ticket's passenger name plus '/', and that ticket is paired. With no
        /// tickets, GetListForGroupPNRPassenger supplies the list.
        /// </summary>
        private void SVCSegmentsGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsElsavanRunning)
            {
                if (SVCSegmentsGrid.SelectedIndex > -1)
                {
                    ObservableCollection<PassengerAndTicketPair> list = new ObservableCollection<PassengerAndTicketPair>();
                    List<TicketPassengerPair> tktNamePair = UIHelper.TicketsAndPaxNames;
                    PassengerAndTicketPair pair = null;
                    BookingFile file = UIHelper.CurrentBooking;
                    if (!(null == file) && !(null == UIHelper.Tickets))
                    {
                        if (null != SVCSegmentsGrid.SelectedItem)
                        {
                            Gridbound segment = SVCSegmentsGrid.SelectedItem as Gridbound;
                            if (UIHelper.Tickets.Count() > 0)
                            {
                                foreach (string tktNumber in UIHelper.Tickets)
                                {
                                    string tktnum = tktNumber;
                                    string paxName = string.Empty;
                                    string tktforpass = tktnum;
                                    // TicketContainsSegment sends one terminal command per ticket,
                                    // so the cost of this loop grows with the number of tickets.
                                    if (TicketContainsSegment(segment, out paxName, tktforpass))
                                    {
                                        var an = UIHelper.CurrentBooking.Segments;
                                        if (an != null && an.Count > 0)
                                        {
                                            foreach (var segg in an)
                                            {
                                                // SegmentNumber is compared as text, so the booking
                                                // segment's number must print exactly as the grid
                                                // shows it.
                                                if (segg.SegmentType == SegmentType.SpecialService && segg.SegmentNumber.ToString() == segment.SegmentNumber)
                                                {
                                                    OtherSegment os = (OtherSegment)segg;
                                                    if (os.SegmentSubtype == "SVC")
                                                    {
                                                        if (os.Description.Contains("/NM-"))
                                                        {
                                                            int dindex = os.Description.IndexOf("/NM-");
                                                            if (-1 < dindex)
                                                            {
                                                                // Elsavan skips one more character after "/NM-" than
                                                                // the name match in GetListForNonETKTPassenger.
                                                                string str1 = os.Description.Substring(dindex + "/NM-".Length + 1);
                                                                string[] groupDepositCodeList = (System.Configuration.ConfigurationManager.AppSettings["GroupDepositRFISubCode"]).Split(',');
                                                                int groupDepositCodeIndex = Array.FindIndex(groupDepositCodeList, dr => dr.Equals(segment.RFISubCode, StringComparison.InvariantCultureIgnoreCase));
                                                                // The group pair is named from the second
                                                                // passenger's last and first name when there is more
                                                                // than one passenger; with only one, Name stays
                                                                // unset. SingleOrDefault throws if there is more
                                                                // than one group entry or more than one matching air
                                                                // segment.
                                                                if (groupDepositCodeIndex > -1)
                                                                {
                                                                    Person person = file.Passengers.SingleOrDefault(p => p.IsGroup);
                                                                    if (null != person)
                                                                    {
                                                                        AirSegment asg = file.AirSegments.SingleOrDefault(se => se.FlightNumber.ToString() == segment.Flight && se.Origin.Code == segment.Origin && se.Destination.Code == segment.Destination);
                                                                        string numOfPass = (null == asg) ? person.NumberOfPassengers.ToString() : asg.NumberOfSeats.ToString();                               
                                                                        pair = new PassengerAndTicketPair();
                                                                        pair.IsSelected = true;
                                                                        if (file.Passengers.Count() > 1)
                                                                            pair.Name = file.Passengers[1].LastName + "/" + file.Passengers[1].FirstName;
                                                                        pair.TicketNumber = null;
                                                                        list.Add(pair);
                                                                        InsertOSICheckbox.IsChecked = true;
                                                                        InsertOSICheckbox.IsEnabled = false;
                                                                        // break leaves only the booking-segment loop, so
                                                                        // each ticket adds at most one pair and the ticket
                                                                        // loop carries on.
                                                                        break;
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // Example: paxName 'SMITH' requires the text after
                                                                    // the skipped character to start with 'SMITH/'.
                                                                    string padStr = paxName + "/";
                                                                    if (str1.StartsWith(padStr))
                                                                    {
                                                                        if (!string.IsNullOrEmpty(paxName))
                                                                        {
                                                                            pair = new PassengerAndTicketPair();
                                                                            pair.IsSelected = true;
                                                                            pair.Name = paxName;
                                                                            pair.TicketNumber = tktNumber;
                                                                            list.Add(pair);
                                                                            // A ticketed pair leaves the OSI choice to the user.
                                                                            InsertOSICheckbox.IsChecked = false;
                                                                            InsertOSICheckbox.IsEnabled = true;
                                                                            break;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // With an empty ticket list, the group-PNR list is used instead.
                                list = GetListForGroupPNRPassenger(segment);
                            }
                        }
                    }
                    // The list is replaced even when it is empty, which clears the previous pairs.
                    SelectedPassengerListWithTicketNumbers = list;
                    SelectedPassengerForEMDIssueListbox.ItemsSource = SelectedPassengerListWithTicketNumbers;
                }
                else
                {
                    // Deselecting the SVC row empties the list box, while
                    // SelectedPassengerListWithTicketNumbers keeps its previous pairs.
                    SelectedPassengerForEMDIssueListbox.ItemsSource = null;
                }
            }            
            else
            {
                if (SVCSegmentsGrid.SelectedIndex > -1)
                {
                    ObservableCollection<PassengerAndTicketPair> list = new ObservableCollection<PassengerAndTicketPair>();
                    List<TicketPassengerPair> tktNamePair = UIHelperApolo.TicketsAndPaxNames;
                    PassengerAndTicketPair pair = null;
                    BookingFile file = UIHelperApolo.CurrentBooking;
                    if (!(null == file) && !(null == UIHelperApolo.Tickets))
                    {
                        if (null != SVCSegmentsGrid.SelectedItem)
                        {
                            Gridbound segment = SVCSegmentsGrid.SelectedItem as Gridbound;
                            if (UIHelperApolo.Tickets.Count() > 0)
                            {
                                // Empty ticket numbers are skipped on this system.
                                foreach (string tktNumber in UIHelperApolo.Tickets.Where(x => x != string.Empty))
                                {
                                    string tktnum = tktNumber;
                                    string paxName = string.Empty;
                                    string tktforpass = tktnum;
                                    if (TicketContainsSegment(segment, out paxName, tktforpass))
                                    {
                                        var an = UIHelperApolo.CurrentBooking.Segments;
                                        if (an != null && an.Count > 0)
                                        {
                                            foreach (var segg in an)
                                            {
                                                if (segg.SegmentType == SegmentType.SpecialService && segg.SegmentNumber.ToString() == segment.SegmentNumber)
                                                {
                                                    OtherSegment os = (OtherSegment)segg;
                                                    if (os.SegmentSubtype == "SVC")
                                                    {
                                                        if (os.Description.Contains("/NM-"))
                                                        {
                                                            // Because of the +1 here, the Substring below starts
                                                            // one character past '/NM-', the same offset as in
                                                            // the branch above.
                                                            int dindex = os.Description.IndexOf("/NM-") + 1;
                                                            if (-1 < dindex)
                                                            {
                                                                string str1 = os.Description.Substring(dindex + "/NM-".Length);
                                                                // This system uses the fixed subcode '997' for group
                                                                // deposit. It names the pair from the group's last
                                                                // name and a seat count: the matching air segment's
                                                                // NumberOfSeats, or the group's NumberOfPassengers
                                                                // when no single segment matches.
                                                                if (segment.RFISubCode.Equals("997"))
                                                                {
                                                                    Person person = file.Passengers.SingleOrDefault(p => p.IsGroup);
                                                                    if (null != person)
                                                                    {
                                                                        AirSegment asg = file.AirSegments.SingleOrDefault(se => se.FlightNumber.ToString() == segment.Flight && se.Origin.Code == segment.Origin && se.Destination.Code == segment.Destination);
                                                                        string numOfPass = (null == asg) ? person.NumberOfPassengers.ToString() : asg.NumberOfSeats.ToString();
                                                                        pair = new PassengerAndTicketPair();
                                                                        pair.IsSelected = true;
                                                                        // Example: group last name GRP with 12 seats gives
                                                                        // 'GRP/12'.
                                                                        pair.Name = person.LastName + "/" + numOfPass;
                                                                        pair.TicketNumber = null;
                                                                        list.Add(pair);
                                                                        InsertOSICheckbox.IsChecked = true;
                                                                        InsertOSICheckbox.IsEnabled = false;
                                                                        break;
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    string padStr = paxName + "/";
                                                                    if (str1.StartsWith(padStr))
                                                                    {
                                                                        if (!string.IsNullOrEmpty(paxName))
                                                                        {
                                                                            pair = new PassengerAndTicketPair();
                                                                            pair.IsSelected = true;
                                                                            pair.Name = paxName;
                                                                            pair.TicketNumber = tktNumber;
                                                                            list.Add(pair);
                                                                            InsertOSICheckbox.IsChecked = false;
                                                                            InsertOSICheckbox.IsEnabled = true;
                                                                            break;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                list = GetListForGroupPNRPassenger(segment);
                            }
                        }
                    }
                    SelectedPassengerListWithTicketNumbers = list;
                    SelectedPassengerForEMDIssueListbox.ItemsSource = SelectedPassengerListWithTicketNumbers;
                }
                else
                {
                    SelectedPassengerForEMDIssueListbox.ItemsSource = null;
                }
            }            
        }
        /// <summary>
        /// In Apolo, we cannot find the Passenger Name from ticket so we might fail to find the passenger specific OSI for each passenger
        /// but this will only apply when we find only one OSI segment and we will append it with Passenger's Last name and numberof passenger available.
        /// </summary>
        /// <param name="svcSegment"></param>
        /// <returns></returns>
        private ObservableCollection<PassengerAndTicketPair> GetListForNonETKTPassenger(Gridbound svcSegment)
        {
            // Finds the booking's SVC segment with the row's number. For a group-deposit subcode,
            // it returns one pair named by the text between '/NM-' and the first '//' in the
            // description.
            ObservableCollection<PassengerAndTicketPair> list = new ObservableCollection<PassengerAndTicketPair>();
            var temp = IsElsavanRunning ? UIHelper.CurrentBooking.Segments : UIHelperApolo.CurrentBooking.Segments;
            if (temp != null && temp.Count > 0)
            {
                foreach (var segg in temp)
                {
                    if (segg.SegmentType == SegmentType.SpecialService && segg.SegmentNumber.ToString() == svcSegment.SegmentNumber)
                    {
                        OtherSegment os = (OtherSegment)segg;
                        if (os.SegmentSubtype == "SVC")
                        {
                            if (os.Description.Contains("/NM-"))
                            {
                                int dindex = os.Description.IndexOf("/NM-");
                                if (-1 < dindex)
                                {
                                    string str1 = os.Description.Substring(dindex + "/NM-".Length);
                                    string[] groupDepositCodeList = (System.Configuration.ConfigurationManager.AppSettings["GroupDepositRFISubCode"]).Split(',');
                                    int groupDepositCodeIndex = Array.FindIndex(groupDepositCodeList, dr => dr.Equals(svcSegment.RFISubCode, StringComparison.InvariantCultureIgnoreCase));
                                    if (groupDepositCodeIndex > -1)
                                    {
                                        // Example: '/NM-' at index 10 and '//' at 25 take the 11
                                        // characters from index 14 to 24. A '//' that is missing,
                                        // or that comes before the name, gives a negative length,
                                        // and nothing is added.
                                        int index = os.Description.IndexOf("//");
                                        int countfromIndex = index - (dindex + "/NM-".Length);
                                        if (-1 < countfromIndex)
                                        {
                                            string str2 = os.Description.Substring(dindex + "/NM-".Length, countfromIndex);
                                            PassengerAndTicketPair pair = new PassengerAndTicketPair();
                                            pair.IsSelected = true;
                                            pair.Name = str2;
                                            pair.TicketNumber = null;
                                            list.Add(pair);
                                            InsertOSICheckbox.IsChecked = true;
                                            InsertOSICheckbox.IsEnabled = false;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Group PNR
        /// </summary>
        /// <param name="svcSegment"></param>
        /// <returns></returns>
        private ObservableCollection<PassengerAndTicketPair> GetListForGroupPNRPassenger(Gridbound svcSegment)
        {
            // Group-deposit pair list used when the booking has no tickets. For the SVC segment
            // with the row's number and a configured group-deposit subcode, it adds one pair
            // without a ticket and forces Insert OSI on. Any other subcode returns an empty list.
            ObservableCollection<PassengerAndTicketPair> list = new ObservableCollection<PassengerAndTicketPair>();
            BookingFile file = null;
            if (IsElsavanRunning)
            {
                file = UIHelper.CurrentBooking;
            }
            else
            {
                file = UIHelperApolo.CurrentBooking;
            }
            var temp = file.Segments;
            if (temp != null && temp.Count > 0)
            {
                foreach (var segg in temp)
                {
                    if (segg.SegmentType == SegmentType.SpecialService && segg.SegmentNumber.ToString() == svcSegment.SegmentNumber)
                    {
                        OtherSegment os = (OtherSegment)segg;
                        if (os.SegmentSubtype == "SVC")
                        {
                            if (os.Description.Contains("/NM-"))
                            {
                                int dindex = os.Description.IndexOf("/NM-");
                                if (-1 < dindex)
                                {
                                    string[] groupDepositCodeList = (System.Configuration.ConfigurationManager.AppSettings["GroupDepositRFISubCode"]).Split(',');
                                    int groupDepositCodeIndex = Array.FindIndex(groupDepositCodeList, dr => dr.Equals(svcSegment.RFISubCode, StringComparison.InvariantCultureIgnoreCase));
                                    if (groupDepositCodeIndex > -1)
                                    {
                                        Person person = file.Passengers.SingleOrDefault(p => p.IsGroup);
                                        if (null != person)
                                        {
                                            AirSegment asg = file.AirSegments.SingleOrDefault(se => se.FlightNumber.ToString() == svcSegment.Flight && se.Origin.Code == svcSegment.Origin && se.Destination.Code == svcSegment.Destination);
                                            string numOfPass = (null == asg) ? person.NumberOfPassengers.ToString() : asg.NumberOfSeats.ToString();
                                            PassengerAndTicketPair pair = new PassengerAndTicketPair();
                                            pair.IsSelected = true;
                                            // With only one passenger in the booking, the pair's
                                            // Name is left unset.
                                            if (file.Passengers.Count() > 1)
                                                pair.Name = file.Passengers[1].LastName + "/" + file.Passengers[1].FirstName;
                                            pair.TicketNumber = null;
                                            list.Add(pair);
                                            InsertOSICheckbox.IsChecked = true;
                                            InsertOSICheckbox.IsEnabled = false;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return list;
        }

        private void EMDData_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
        /// <summary>
        /// Click on User Guide
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void UserGuid_Click(object sender, RoutedEventArgs e)
        {
            // Opens the user guide PDF from the executable's folder with the system's default
            // handler; nothing happens when the file is absent.
            string assemblyLocation = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string userguidefile = assemblyLocation + "\\EMD_Generator_User_guide_3_2_1.pdf";
            if (File.Exists(userguidefile))
            {
                Process pro = new Process();
                ProcessStartInfo start = new ProcessStartInfo(userguidefile);
                pro.StartInfo = start;
                pro.Start();
                start = null;
                pro = null;
            }
        }

        /// <summary>
        /// Lets the user pick the shared folder. A path already typed must first pass a read check,
        /// and it becomes the dialog's starting folder. On OK, the choice is saved as
        /// NetworkPathToShare in the executable's config, shown, and sharing is enabled. Errors are
        /// shown and then rethrown.
        /// </summary>
        private void btnBrowseFolder_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (System.Windows.Forms.FolderBrowserDialog folderDialog = new System.Windows.Forms.FolderBrowserDialog())
                {
                    Type fbdType = folderDialog.GetType();
                    // Sets the dialog's private rootFolder field by reflection before showing it.
                    // If no field by that name exists, GetField returns null and SetValue throws.
                    FieldInfo rootFolder = fbdType.GetField("rootFolder", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    rootFolder.SetValue(folderDialog, (Environment.SpecialFolder)18);
                    folderDialog.Description = "Select the Network Path :";
                    if (!string.IsNullOrEmpty(txtBrowse.Text))
                    {
                        if (!CheckNetworkAccess(txtBrowse.Text.Trim(), 'r'))
                        {
                            MessageBox.Show("Network Access Denied");
                            return;
                        }
                        folderDialog.SelectedPath = txtBrowse.Text.Trim();
                    }
                    System.Windows.Forms.DialogResult dr = folderDialog.ShowDialog();
                    if (dr == System.Windows.Forms.DialogResult.OK)
                    {
                        Process curProc = Process.GetCurrentProcess();
                        if (Process.GetProcessesByName(curProc.ProcessName).Length > 0)
                        {
                            string applicationFilepath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                            System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(applicationFilepath);
                            // A missing NetworkPathToShare key makes the indexer return null, so
                            // this line throws; the catch shows the message and rethrows.
                            config.AppSettings.Settings["NetworkPathToShare"].Value = folderDialog.SelectedPath;
                            config.Save();
                            txtEditorPath.Text = config.AppSettings.Settings["NetworkPathToShare"].Value;
                            MessageBox.Show("Path upadted successfully!");
                            btnShareCarrier.IsEnabled = true;
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show(null != ex.InnerException ? ex.InnerException.Message : ex.Message);
                throw;
            }
        }

        /// <summary>
        /// After the user confirms and write access to the shared folder in txtEditorPath is
        /// confirmed, copies the local CarriersAndRFIInfo.xml there. An existing shared copy is
        /// deleted first. Files are filtered to names ending in '.xml' and in that file name, so
        /// only the carrier file is copied. Any failure shows 'File Not Copied.'.
        /// </summary>
        private void btnShareCarrier_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("Your Shared Carrier Data file will be replaced with your local data file, Do you want to proceed ?", "Shared Carrier Path:", MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Yes)
            {
                string selectedEMDLocation = dataLocationTextBlock.Text;
                System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                string sharedEMDLocation = txtEditorPath.Text;
                string fileName = Path.Combine(sharedEMDLocation, "CarriersAndRFIInfo.xml");
                // CheckNetworkAccess returns false for a folder that does not exist, because
                // reading its ACL throws.
                bool isPermission = CheckNetworkAccess(sharedEMDLocation, 'w');

                if (isPermission)
                {                    
                    try
                    {
                        // A missing shared folder is created; an existing one loses its current
                        // carrier file before the copy.
                        if (!Directory.Exists(sharedEMDLocation))
                            Directory.CreateDirectory(sharedEMDLocation);
                        else
                        {
                            if (File.Exists(fileName))
                                File.Delete(fileName);
                        }

                        List<string> ext = new List<String> { ".xml" };
                        // Only the top level of the local folder is searched.
                        var files = Directory.GetFiles(selectedEMDLocation, "*.*", SearchOption.TopDirectoryOnly)
                            .Where(s => ext.Any(extension => s.EndsWith(extension)) && s.EndsWith(Path.GetFileName(fileName)));
                        foreach (string s in files)
                        {
                            // The local file's attributes are reset to Normal before the copy,
                            // which clears any read-only flag on it.
                            File.SetAttributes(s, FileAttributes.Normal);
                            System.IO.File.Copy(s, Path.Combine(sharedEMDLocation, Path.GetFileName(s)), true);
                        }
                        MessageBox.Show("File Copied.");
                    }
                    catch
                    {
                        MessageBox.Show("File Not Copied.");
                    }
                }
                else
                    MessageBox.Show("Network Access Denied.");
                // Once the user has confirmed, txtBrowse is cleared whatever the outcome.
                txtBrowse.Text = string.Empty;
            }
        }

        /// <summary>
        /// Reverse of sharing. After the user confirms and a read check on the shared folder from
        /// the saved NetworkPathToShare setting passes, the local CarriersAndRFIInfo.xml is deleted
        /// and replaced with the shared copy. emdCarrierData in this window is not reloaded here.
        /// </summary>
        private void btnSyncCarrier_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("Your Local Carrier Data will be modifed, Do you want to proceed ?", "Local Carrierm Path:", MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Yes)
            {
                System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                // Reads the saved setting rather than the text box. A missing key throws here,
                // outside the try.
                string sharedEMDLocation = config.AppSettings.Settings["NetworkPathToShare"].Value;
                string selectedEMDLocation = dataLocationTextBlock.Text;
                string fileName = Path.Combine(selectedEMDLocation, "CarriersAndRFIInfo.xml");
                bool isPermission = CheckNetworkAccess(sharedEMDLocation, 'r');
                if (isPermission)
                {
                    try
                    {
                        if (!Directory.Exists(selectedEMDLocation))
                            Directory.CreateDirectory(selectedEMDLocation);
                        else
                        {
                            if (File.Exists(fileName))
                                File.Delete(fileName);
                        }

                        List<string> ext = new List<String> { ".xml" };
                        var files = Directory.GetFiles(sharedEMDLocation, "*.*", SearchOption.TopDirectoryOnly)
                            .Where(s => ext.Any(extension => s.EndsWith(extension)) && s.EndsWith(Path.GetFileName(fileName)));
                        foreach (string s in files)
                        {
                            System.IO.File.Copy(s, Path.Combine(selectedEMDLocation, Path.GetFileName(s)), true);
                        }
                        MessageBox.Show("File Copied.");
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("File Not Copied.");
                    }
                }
                else
                {
                    MessageBox.Show("Read Access Denied.");
                }
            }
        }

    }
}
