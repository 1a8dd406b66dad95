/*
 * Builds and runs a window for entering passenger travel-document special service requests for the
 * booking currently open in a terminal session. On load it fetches the booking through a lazily
 * created communication factory, builds one group box per non-group passenger holding six request
 * controls, applies the chosen language, and offers to remove matching requests already on the
 * booking. On Create, every ticked control is validated and turned into a host command; the
 * commands are sent only if all of them pass, and any error replies are shown. The passenger loops
 * rely on the panel layout that GenerateSSRControlsPassengerWise builds, so the build and the
 * loops must change together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.Reflection;
using System.Configuration;
using System.Globalization;
using System.Diagnostics;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.APISManager.Controls;
using System.Windows.Controls;
using System.IO;

namespace Fenvato.APISManager
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Set only by GenerateSSRControlsPassengerWise, and only when the retrieved booking has
        /// data. HandleExistingSSRs and ReloadDynamicContent read it afterwards.
        /// </summary>
        private BookingFile loadedBookingFile;
        private CommunicationFactory factory;

        /// <summary>
        /// Created on first use with the configured SourceID and reused afterwards.
        /// GenerateSSRControlsPassengerWise casts it back to the desktop factory type to retrieve
        /// the booking.
        /// </summary>
        private CommunicationFactory Factory
        {
            get
            {
                if (factory == null)
                    factory = new ElsavanDesktopFactory(SourceID);

                return factory;
            }
        }
        
        
        private string SourceID
        {
            // Read from app settings on every access, so each use sees the current configuration
            // value rather than a cached one.
            get { return ConfigurationSettings.AppSettings["SourceID"].ToString(); }
        }
        
        
        /// <summary>
        /// Compared case-insensitively against "NO" in HandleExistingSSRs to choose between the two
        /// ways of handling existing requests.
        /// </summary>
        private string HasReleased
        {
            get { return ConfigurationSettings.AppSettings["HasReleased"].ToString(); }
        }

        /// <summary>
        /// One entry per non-group passenger, in the same order as the group boxes in
        /// PassengersStackPanel. Its Count bounds every loop that walks the panel by index.
        /// </summary>
        private List<Person> passengerList = new List<Person>();
        
        /// <summary>
        /// Must equal the number of controls added per passenger in
        /// GenerateSSRControlsPassengerWise (PRIMARY, TSA, VISA, REDRESS, DESTINATION, HOME, so
        /// six). A larger value would index past the end of each passenger's stack panel.
        /// </summary>
        private int segmentNumbersCoded = 6;
        
        /// <summary>
        /// Filled by FireValidation and sent by FireCommands. It is cleared at the start of each
        /// validation and again whenever a control fails.
        /// </summary>
        private List<string> hostCommands = new List<String>();

        public MainWindow()
        {
            InitializeComponent();
        }

        private void RefreshOnScreen(string command)
        {
            try
            {
                // Looks for other processes with the given name in the same session, leaving out
                // this process itself.
                var gallaDorcess = Process.GetProcesses().Where(i => !string.IsNullOrEmpty(i.ProcessName) && i.ProcessName.Equals("Fenvato.Smartpoint", StringComparison.OrdinalIgnoreCase) && i.Id != Process.GetCurrentProcess().Id && i.SessionId.Equals(Process.GetCurrentProcess().SessionId)).ToList();

                // If a matching process is running, its executable is started again with "ENTRY="
                // plus the command and no window. Otherwise the command is written into the screen
                // buffer of the first partition. Every exception is swallowed, so a failed refresh
                // is silent.
                if (gallaDorcess.Count() >= 1)
                {
                    var smartPointExeName = gallaDorcess.ElementAt(0).Modules[0].FileName;
                    var smartPointClone = new Process() {StartInfo = {FileName = smartPointExeName, Arguments = "ENTRY=" + command, CreateNoWindow = true}};
                    smartPointClone.Start();
                }
                else
                {
                    //Get the viewpoint Partition Object
                    var partitionObject = new Viewpoint.PartitionManager();
                    var screenBuffer = partitionObject[0].screenBuffer;
                    //make entry for the command passed
                    screenBuffer.MakeEntry(command);
                }
            }
            catch
            {
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Sizes and places the window from UIHelper values before the content is built.
                this.Height = UIHelper.ScreenHeight;
                this.Width = UIHelper.ScreenWidth;

                Left = UIHelper.WindowLeft;
                Top = UIHelper.WindowTop;

                var asm = Assembly.GetExecutingAssembly();
                Title = asm.GetName().Name + " " + asm.GetName().Version.ToString();

                // The order matters. The combo must be filled first so BindLanguage has a
                // SelectedValue to read. The controls must exist before BindLanguage walks them.
                // HandleExistingSSRs needs loadedBookingFile, which
                // GenerateSSRControlsPassengerWise sets.
                PopulateLanguageCombo();
                GenerateSSRControlsPassengerWise();
                BindLanguage();

                HandleExistingSSRs(loadedBookingFile);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Fenvato.APISManager");
            }
        }

        private void PopulateLanguageCombo()
        {
            LanguageCombo.DisplayMemberPath = "LanguageText";
            LanguageCombo.SelectedValuePath = "LanguageName";
            // Index 0 is the default. It is then replaced by the current culture's two-letter code
            // when the allowed list has a LanguageName matching it ignoring case; for culture
            // "de-DE" the code "de" is selected if "de" is listed.
            LanguageCombo.ItemsSource = APISLanguages.ApisAllowedLanguages;
            LanguageCombo.SelectedIndex = 0;

            string currentLanguage = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;

            if (APISLanguages.ApisAllowedLanguages.Where(s => s.LanguageName.Equals(currentLanguage, StringComparison.OrdinalIgnoreCase)).Count() >= 1)
            {
                LanguageCombo.SelectedValue = currentLanguage;
            }

        }

        private void CreateButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Commands are only sent when every ticked control validated; a failure leaves
                // hostCommands empty and sends nothing.
                if (FireValidation())
                    FireCommands();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Fenvato.APISManager");
            }

        }

        private void FireCommands()
        {
            
            string commandResult = string.Empty;
            // A reply counts as an error when its first line, trimmed, does not start with "*".
            // Each error adds one line naming the command and that first reply line. An empty
            // reply is not treated as an error.
            foreach (var command in hostCommands)
            {
                var result = UIHelper.SendTerminalCommand(command);
                if (result.Count > 0 && !result[0].Trim().StartsWith("*"))
                    commandResult += "Error in Command : " + command + ".............." + result[0] + Environment.NewLine;
            }

            // The "*SI" refresh runs whenever at least one command was sent, even if some of them
            // failed.
            if (hostCommands.Count >= 1)
                RefreshOnScreen("*SI");

            // The window closes only when no command reported an error; otherwise the errors are
            // shown and the window stays open.
            if (commandResult != string.Empty)
                MessageBox.Show(commandResult, "Fenvato.APISManager");
            else
                this.Close();
        }

        private bool FireValidation()
        {
            // Rebuilds the command list from scratch each time, so running Create again does not
            // keep commands from an earlier attempt.
            hostCommands.Clear();

            // Each control is found through the path GroupBox, Grid, the StackPanel at
            // Children[0], then child j, and its kind is told apart by the ending of its type
            // name. Commands are collected in panel order: passengers first, then the six controls
            // in build order.
            for (int i = 0; i < passengerList.Count; i++)
            {
                for (int j = 0; j < segmentNumbersCoded; j++)
                {
                    if (((StackPanel)((Grid)((GroupBox)PassengersStackPanel.Children[i]).Content).Children[0]).Children[j].GetType().ToString().EndsWith("Controls.SSRDocs"))
                    {
                        var currentSSR = (SSRDocs)((StackPanel)((Grid)((GroupBox)PassengersStackPanel.Children[i]).Content).Children[0]).Children[j];
                        // A ticked primary or TSA control whose fields are all empty is skipped
                        // rather than validated, so it produces no command and no error.
                        if (currentSSR.SSRDOCSCheck.IsChecked.Value && !currentSSR.IsAllEmpty())
                        {
                            if (currentSSR.ValidateForm())
                                hostCommands.Add(currentSSR.GenerateHostCommand());
                            else
                            {
                                // The first invalid control discards every command gathered so far
                                // and stops the walk, so one bad form blocks sending for all
                                // passengers.
                                hostCommands.Clear(); return false;
                            }
                        }
                    }
                    if (((StackPanel)((Grid)((GroupBox)PassengersStackPanel.Children[i]).Content).Children[0]).Children[j].GetType().ToString().EndsWith("Controls.SSRDoco"))
                    {
                        var currentSSR = (SSRDoco)((StackPanel)((Grid)((GroupBox)PassengersStackPanel.Children[i]).Content).Children[0]).Children[j];
                        // Unlike the document controls, a ticked visa or redress control is
                        // validated even when all its fields are empty.
                        if (currentSSR.SSRDOCOCheck.IsChecked.Value)
                        {
                            if (currentSSR.ValidateForm())
                                hostCommands.Add(currentSSR.GenerateHostCommand());
                            else
                            {
                                hostCommands.Clear(); return false;
                            }
                        }

                    }
                    if (((StackPanel)((Grid)((GroupBox)PassengersStackPanel.Children[i]).Content).Children[0]).Children[j].GetType().ToString().EndsWith("Controls.SSRDoca"))
                    {
                        var currentSSR = (SSRDoca)((StackPanel)((Grid)((GroupBox)PassengersStackPanel.Children[i]).Content).Children[0]).Children[j];
                        if (currentSSR.SSRDOCACheck.IsChecked.Value)
                        {
                            if (currentSSR.ValidateForm())
                                hostCommands.Add(currentSSR.GenerateHostCommand());
                            else
                            {
                                hostCommands.Clear(); return false;
                            }
                        }

                    }
                }
            }

            return true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            // Runs the whole load sequence again: the booking is fetched anew, the panels are
            // rebuilt, the language is rebound and existing requests are checked again.
            Window_Loaded(null, null);
        }

        private void HandleExistingSSRs(BookingFile currentBookingFile)
        {
            // Does nothing when there is no booking or it holds no data.
            if (currentBookingFile != null && !currentBookingFile.BookingFileContainsNoData)
            {
                // With HasReleased set to "NO" and a SourceID ending in "PR", only the
                // programmatic requests are looked at, and after OK the three fixed entries
                // SI.DOCS@, SI.DOCO@ and SI.DOCA@ are sent. In every other case the manual
                // requests of those three codes are handled by RemoveManualSSRS.
                if (this.HasReleased.ToUpper().Equals("NO"))
                {
                    if (this.SourceID.EndsWith("PR"))
                    {
                        if (currentBookingFile.ProgrammaticSsrs.Count() >= 1)
                        {
                            var result = MessageBox.Show(UIHelper.ShowMessage("ALREADY_FOUND_SSR"), UIHelper.ShowMessage("ALREADY_FOUND_SSR_SHORT"), MessageBoxButton.OKCancel);
                            if (result == MessageBoxResult.OK)
                            {
                                UIHelper.SendTerminalCommand("SI.DOCS@");
                                UIHelper.SendTerminalCommand("SI.DOCO@");
                                UIHelper.SendTerminalCommand("SI.DOCA@");
                            }
                        }
                    }
                    else
                    {
                        RemoveManualSSRS(currentBookingFile);
                    }
                }
                else
                {
                    RemoveManualSSRS(currentBookingFile);
                }
            }
        }

        private void RemoveManualSSRS(BookingFile currentBookingFile)
        {
            //Get the viewpoint Partition Object
            var partitionObject = new Viewpoint.PartitionManager();
            // Only manual requests with code DOCS, DOCA or DOCO are handled; others on the booking
            // are left alone.
            var manualSSRs = currentBookingFile.ManualSsrs.Where(s => s.Code == "DOCS" || s.Code == "DOCA" || s.Code == "DOCO").ToList();
            var totalProgrammticSSR = currentBookingFile.ProgrammaticSsrs.Count;
            var totalOSIs = currentBookingFile.OtherSupplementaryInformationRemarks.Count;
            if (manualSSRs.Count >= 1)
            {
                var result = MessageBox.Show(UIHelper.ShowMessage("ALREADY_FOUND_SSR"), UIHelper.ShowMessage("ALREADY_FOUND_SSR_SHORT"), MessageBoxButton.OKCancel);
                if (result == MessageBoxResult.OK)
                {
                    foreach (var masterSSR in manualSSRs)
                    {
                        // The entry number sent is the request's Number minus the programmatic
                        // request count plus the OSI remark count. For example, Number 5 with 2
                        // programmatic requests and 1 remark sends "SI.4@". The counts are taken
                        // once, before any entry is sent.
                        UIHelper.SendTerminalCommand("SI." + Convert.ToString(masterSSR.Number - totalProgrammticSSR + totalOSIs) + "@");
                    }

                }
            }

        }

        private void ReloadDynamicContent()
        {
            // A local copy of the field; the method reads the booking and never replaces it.
            var loadedBookingFile = this.loadedBookingFile;

            if (loadedBookingFile != null && !loadedBookingFile.BookingFileContainsNoData)
            {
                foreach (var passenger in loadedBookingFile.Passengers.Where(s => !s.IsGroup))
                {
                    // Finds the group box by PassengerNumber - 1, which relies on non-group
                    // passengers being numbered from 1 in the same order the panels were built.
                    var passengerGroupBox = (GroupBox)PassengersStackPanel.Children[passenger.PassengerNumber - 1];
                    // Rebuilds the header with resource strings for the language now selected; the
                    // same format is used when the panels are first built.
                    passengerGroupBox.Header = UIHelper.GetResourceValue("PassengerNumberHeading") + passenger.PassengerNumber.ToString() + ", " + UIHelper.GetResourceValue("FullNameHeading") + passenger.LastName + ", " + passenger.FirstName;
                }
            }
        }

        private void GenerateSSRControlsPassengerWise()
        {
            // Clears both the list and the panel so a refresh does not add duplicate passengers.
            passengerList.Clear();
            PassengersStackPanel.Children.Clear();
            var loadedBookingFile = ((ElsavanFactory)(Factory as ElsavanDesktopFactory)).RetrieveCurrentBookingFile();

            if (loadedBookingFile != null && !loadedBookingFile.BookingFileContainsNoData)
            {
                // The field is replaced only when the new booking has data; otherwise the earlier
                // value stays and the window is closed in the else branch.
                this.loadedBookingFile = loadedBookingFile;
                
                // The first air segment's carrier becomes UIHelper.CurrentCarrier; a booking with
                // no air segments leaves the earlier value unchanged.
                if (loadedBookingFile.AirSegments.Count >= 1)
                    UIHelper.CurrentCarrier = loadedBookingFile.AirSegments[0].Carrier.Code;
                
                // Group passengers are left out here, and the same filter gives the
                // TotalPassengers count below, so list, panels and counts stay the same size.
                foreach (Person passenger in loadedBookingFile.Passengers.Where(s => !s.IsGroup))
                {
                    passengerList.Add(passenger);

                    GroupBox passengerGroupBox = new GroupBox();
                    passengerGroupBox.Name = "P" + passenger.PassengerNumber;
                    passengerGroupBox.Header = UIHelper.GetResourceValue("PassengerNumberHeading") + passenger.PassengerNumber.ToString() + ", " + UIHelper.GetResourceValue("FullNameHeading") + passenger.LastName + ", " + passenger.FirstName;
                    passengerGroupBox.Style = (Style)FindResource("GroupBoxStandard5PX");
                    Grid passengerGrid = new Grid();

                    StackPanel SSRStackPanel = new StackPanel();
                    SSRStackPanel.Orientation = Orientation.Vertical;

                    #region PRIMARY

                    // The six controls are added in a fixed order (PRIMARY, TSA, VISA, REDRESS,
                    // DESTINATION, HOME). The index loops elsewhere walk them in this order and up
                    // to segmentNumbersCoded.
                    SSRDocs primarySSR = new SSRDocs();
                    primarySSR.Name = "SSRDocsPrimary" + passenger.PassengerNumber.ToString();
                    primarySSR.DocsType = "PRIMARY";
                    primarySSR.PassengerNumber = passenger.PassengerNumber.ToString();
                    primarySSR.LoadedFirstName = passenger.FirstName;
                    primarySSR.LoadedSurName = passenger.LastName;
                    primarySSR.PassengerType = passenger.PassengerType.ToString();

                    SSRStackPanel.Children.Add(primarySSR);

                    #endregion

                    #region TSA

                    SSRDocs tsaSSR = new SSRDocs();
                    tsaSSR.Name = "SSRDocsTSA" + passenger.PassengerNumber.ToString();
                    tsaSSR.DocsType = "TSA";
                    tsaSSR.PassengerNumber = passenger.PassengerNumber.ToString();
                    tsaSSR.LoadedFirstName = passenger.FirstName;
                    tsaSSR.LoadedSurName = passenger.LastName;
                    tsaSSR.PassengerType = passenger.PassengerType.ToString();

                    SSRStackPanel.Children.Add(tsaSSR);

                    #endregion

                    #region DOCO - VISAS

                    SSRDoco visaSSR = new SSRDoco();
                    visaSSR.Name = "SSRDocoVisa" + passenger.PassengerNumber.ToString();
                    visaSSR.DocoType = "VISA";
                    visaSSR.PassengerNumber = passenger.PassengerNumber.ToString();
                    visaSSR.PassengerType = passenger.PassengerType.ToString();

                    SSRStackPanel.Children.Add(visaSSR);

                    #endregion

                    #region DOCO - REDRESS

                    SSRDoco redressSSR = new SSRDoco();
                    redressSSR.Name = "SSRDocoRedress" + passenger.PassengerNumber.ToString();
                    redressSSR.DocoType = "REDRESS";
                    redressSSR.PassengerNumber = passenger.PassengerNumber.ToString();
                    redressSSR.PassengerType = passenger.PassengerType.ToString();

                    SSRStackPanel.Children.Add(redressSSR);

                    #endregion

                    #region DOCA - DESTINATION

                    SSRDoca destinationSSR = new SSRDoca();
                    destinationSSR.Name = "SSRDocaDestination" + passenger.PassengerNumber.ToString();
                    destinationSSR.DocaType = "DESTINATION";
                    destinationSSR.PassengerNumber = passenger.PassengerNumber.ToString();
                    // Counts the non-group passengers again for each address control; it gives the
                    // same number for every passenger.
                    destinationSSR.TotalPassengers = loadedBookingFile.Passengers.Where(s => !s.IsGroup).Count().ToString();
                    destinationSSR.PassengerType = passenger.PassengerType.ToString();

                    SSRStackPanel.Children.Add(destinationSSR);

                    #endregion

                    #region DOCA - HOME

                    SSRDoca homeSSR = new SSRDoca();
                    homeSSR.Name = "SSRDocaHome" + passenger.PassengerNumber.ToString();
                    homeSSR.DocaType = "HOME";
                    homeSSR.PassengerNumber = passenger.PassengerNumber.ToString();
                    homeSSR.TotalPassengers = loadedBookingFile.Passengers.Where(s => !s.IsGroup).Count().ToString();
                    homeSSR.PassengerType = passenger.PassengerType.ToString();

                    SSRStackPanel.Children.Add(homeSSR);

                    #endregion

                    // Builds the nesting the index loops rely on: group box, then grid, then the
                    // stack panel as the grid's first child.
                    passengerGrid.Children.Add(SSRStackPanel);
                    passengerGroupBox.Content = passengerGrid;

                    PassengersStackPanel.Children.Add(passengerGroupBox);
                }
            }
            else
            {
                // With no usable booking a message is shown and the window closes.
                MessageBox.Show(UIHelper.ShowMessage("NO_BOOKING_FOUND"), "Fenvato.APISManager");
                this.Close();
            }
        }

        private void BindLanguage()
        {
            // Calls made before the window has loaded do nothing, since the combo value and the
            // passenger panels may not be ready yet.
            if (this.IsLoaded)
            {
                // Sets the shared language first so that the window binding, the passenger headers
                // and each control's rebinding all use the new language.
                APISLanguages.CurrentLanguage = LanguageCombo.SelectedValue.ToString();
                UIHelper.BindWPFUserControlToResources(this);
                ReloadDynamicContent();

                // Each of the six controls per passenger rebinds its own resources, using the same
                // panel path and type-name check as FireValidation.
                for (int i = 0; i < passengerList.Count; i++)
                {
                    for (int j = 0; j < segmentNumbersCoded; j++)
                    {
                        if (((StackPanel)((Grid)((GroupBox)PassengersStackPanel.Children[i]).Content).Children[0]).Children[j].GetType().ToString().EndsWith("Controls.SSRDocs"))
                        {
                            ((SSRDocs)((StackPanel)((Grid)((GroupBox)PassengersStackPanel.Children[i]).Content).Children[0]).Children[j]).ReBindResourceBundles();
                        }
                        if (((StackPanel)((Grid)((GroupBox)PassengersStackPanel.Children[i]).Content).Children[0]).Children[j].GetType().ToString().EndsWith("Controls.SSRDoco"))
                        {
                            ((SSRDoco)((StackPanel)((Grid)((GroupBox)PassengersStackPanel.Children[i]).Content).Children[0]).Children[j]).ReBindResourceBundles();

                        }
                        if (((StackPanel)((Grid)((GroupBox)PassengersStackPanel.Children[i]).Content).Children[0]).Children[j].GetType().ToString().EndsWith("Controls.SSRDoca"))
                        {
                            ((SSRDoca)((StackPanel)((Grid)((GroupBox)PassengersStackPanel.Children[i]).Content).Children[0]).Children[j]).ReBindResourceBundles();
                        }

                    }
                }

            }
        }

        private void LanguageCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BindLanguage();
        }

        private void TwoLetterCodesButton_Click(object sender, RoutedEventArgs e)
        {
            // Looks for the PDF in the directory of the running assembly; a missing file is
            // ignored without a message.
            string currentLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string fileName = currentLocation + "\\2LetterCodes.pdf";
            if (File.Exists(fileName))
            {
                Process Proc = new Process();
                ProcessStartInfo ProcInfo = new ProcessStartInfo(fileName);
                Proc.StartInfo = ProcInfo;
                // Starting with the file path as the start info opens the document with the viewer
                // the system associates with PDFs.
                Proc.Start();
                ProcInfo = null;
                Proc = null;
            }
        }

        private void ThreeLetterCodesButton_Click(object sender, RoutedEventArgs e)
        {
            string currentLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string fileName = currentLocation + "\\3LetterCodes.pdf";
            if (File.Exists(fileName))
            {
                Process Proc = new Process();
                ProcessStartInfo ProcInfo = new ProcessStartInfo(fileName);
                Proc.StartInfo = ProcInfo;
                Proc.Start();
                ProcInfo = null;
                Proc = null;
            }

        }

        private void CollapsePassengerCheck_Click(object sender, RoutedEventArgs e)
        {
            // The collapse check drives the other check boxes. Every primary and TSA box is set to
            // its opposite and updated, while visa and address boxes are only unticked when
            // collapsing, and are left as they were when expanding.
            bool isChecked = CollapsePassengerCheck.IsChecked.Value;

            for (int i = 0; i < passengerList.Count; i++)
            {
                for (int j = 0; j < segmentNumbersCoded; j++)
                {
                    if (((StackPanel)((Grid)((GroupBox)PassengersStackPanel.Children[i]).Content).Children[0]).Children[j].GetType().ToString().EndsWith("Controls.SSRDocs"))
                    {
                        SSRDocs currentSSR = (SSRDocs)((StackPanel)((Grid)((GroupBox)PassengersStackPanel.Children[i]).Content).Children[0]).Children[j];
                        currentSSR.SSRDOCSCheck.IsChecked = !isChecked;
                        // Setting IsChecked from code does not raise Click, so the control's
                        // handler is called directly to update its own display.
                        currentSSR.SSRDOCSCheck_Click(null, null);
                    }
                    if (((StackPanel)((Grid)((GroupBox)PassengersStackPanel.Children[i]).Content).Children[0]).Children[j].GetType().ToString().EndsWith("Controls.SSRDoco"))
                    {
                        SSRDoco currentSSR = (SSRDoco)((StackPanel)((Grid)((GroupBox)PassengersStackPanel.Children[i]).Content).Children[0]).Children[j];
                        if (isChecked)
                        {
                            currentSSR.SSRDOCOCheck.IsChecked = !isChecked;
                            currentSSR.SSRDOCOCheck_Checked(null, null);
                        }
                    }
                    if (((StackPanel)((Grid)((GroupBox)PassengersStackPanel.Children[i]).Content).Children[0]).Children[j].GetType().ToString().EndsWith("Controls.SSRDoca"))
                    {
                        SSRDoca currentSSR = (SSRDoca)((StackPanel)((Grid)((GroupBox)PassengersStackPanel.Children[i]).Content).Children[0]).Children[j];
                        if (isChecked)
                        {
                            currentSSR.SSRDOCACheck.IsChecked = !isChecked;
                            currentSSR.SSRDOCACheck_Click(null, null);
                        }
                    }

                }
            }
        }

        private void UserGuideButton_Click(object sender, RoutedEventArgs e)
        {
            string currentLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // Opens the user guide next to the assembly in the same way as the code-list buttons,
            // and does nothing if the file is missing.
            string fileName = currentLocation + "\\APIS Manager User Guide.pdf";
            if (File.Exists(fileName))
            {
                Process Proc = new Process();
                ProcessStartInfo ProcInfo = new ProcessStartInfo(fileName);
                Proc.StartInfo = ProcInfo;
                Proc.Start();
                ProcInfo = null;
                Proc = null;
            }

        }
    }
}
