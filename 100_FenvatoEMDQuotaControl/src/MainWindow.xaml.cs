/*
 * Shows per-airline EMD quota for the booking file open in the desktop session, and issues an EMD
 * only after the remote quota service reserves quota for that airline. The constructor and the
 * Refresh button both rebuild the shared factory and then fill the quota labels. Submit is queued
 * on the dispatcher and does its work in this order: parse the EMDI command, find the segment,
 * check the quota, reserve it with IssueEMD, then send the terminal command. If the terminal does
 * not confirm, the reservation is released with UnIssueEMD. Every path that finds a booking file
 * then reloads it and refreshes the quota labels.
 */
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;

using System;
using System.Windows;
using System.Text.RegularExpressions;
using System.Windows.Threading;
using System.Collections.Generic;
using Fenvato.EMDQuotaControl.EMDQuotaService;
using Fenvato.EMDQuotaControl.Properties;
using System.Linq;

namespace Fenvato.EMDQuotaControl
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Passed as the last argument to every quota service call: GetCurrentQuota, IssueEMD and
        /// UnIssueEMD.
        /// </summary>
        private static string TOKEN = "YOUR_SERVICE_TOKEN";

        /// <summary>
        /// Shared by every method here; SubmitClick reads this field directly, and relies on
        /// LoadCurrentQuota from the constructor having already set it.
        /// </summary>
        private ElsavanDesktopFactory factory;

        public MainWindow()
        {
            InitializeComponent();
            var assembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.Version version = assembly.GetName().Version;
            this.Title += String.Format(" ( {0} )", version.ToString(2));
            LoadCurrentQuota();
        }

        /// <summary>
        /// Creates the factory on first read if nothing has set it yet.
        /// </summary>
        private ElsavanDesktopFactory Factory
        {
            get
            {
                if (factory == null)
                {
                    factory = new ElsavanDesktopFactory("SD37PR");
                }
                return factory;
            }
            set
            {
                factory = value;
            }
        }

        /// <summary>
        /// Load Quota
        /// </summary>
        /// <param name="bookingFile"></param>
        private void LoadQuota(BookingFile bookingFile)
        {
            // Hidden first so the warning appears only if some segment in this load falls below
            // the limit.
            txtQuotaLow.Visibility = Visibility.Hidden;

            using (var client = new EMDQuotaServiceClient())
            {
                var str = string.Empty;
                // Retrieve Agency Information
                var aginfo = Factory.GetAgencyInformation();
                // With no agency information, both quota labels keep whatever they showed before.
                if (aginfo != null)
                {
                    // Retrieve Other Segment
                    var otherSegment = bookingFile.Segments.Where(s => s is OtherSegment);
                    // Keyed by vendor code, so only the first quota fetched for a vendor is shown,
                    // although the service is still called for every SVC segment of that vendor.
                    var dict = new Dictionary<string, int>();
                    foreach (OtherSegment seg in otherSegment)
                    {
                        // Only segments with subtype SVC are queried; other segment kinds and
                        // subtypes are ignored.
                        if (seg.SegmentSubtype == "SVC")
                        {
                            var quota = client.GetCurrentQuota(Factory.GetCurrentPcc(), aginfo.AgencyAccountNumber, aginfo.IsoCountryCode, seg.VendorCode, TOKEN);
                            if (!dict.ContainsKey(seg.VendorCode))
                            {
                                dict.Add(seg.VendorCode, quota);
                            }
                            // Any single SVC segment below EMD_LOW_LIMIT shows the warning, even a
                            // repeated vendor whose quota was not the one kept in dict.
                            if (quota < Settings.Default.EMD_LOW_LIMIT)
                            {
                                txtQuotaLow.Text = Properties.Settings.Default.EMD_LOW_QUOTA_MSG;
                                txtQuotaLow.Visibility = Visibility.Visible;
                            }
                        }
                    }

                    foreach (String key in dict.Keys)
                    {
                        // Doubled braces are literal braces, so vendor "XX" with quota 5 adds "{
                        // XX : 5 } ".
                        str = str + String.Format("{{ {0} : {1} }} ", key, dict[key].ToString());
                    }
                    // With no SVC segments, the label reads just "Quota: ".
                    txtQuota.Text = "Quota: " + str;
                }
            }
        }

        /// <summary>
        /// Button Submit Clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Background priority lets the click return and the UI render before SubmitClick runs
            // its blocking calls on the UI thread.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => { SubmitClick(); }));
        }

        /// <summary>
        /// Submit Clicked
        /// </summary>
        private void SubmitClick()
        {
            // Both controls are restored on the early return and at the end of the method.
            progressRing.IsActive = true;
            btnSubmit.IsEnabled = false;
            //Parsing EMDI Command
            Regex emdiRegex = new Regex("EMDI.*/SM(?<segment>\\d+)");
            var emdiMatch = emdiRegex.Match(txtEMDI.Text);

            // Read before the match is checked, so a missing booking file is reported even when
            // the command is invalid.
            var bookingFile = factory.RetrieveCurrentBookingFile();

            if (bookingFile == null)
            {
                txtResponse.Text = "No Booking File";
                progressRing.IsActive = false;
                btnSubmit.IsEnabled = true;
                return;
            }

            if (emdiMatch.Success)
            {
                var segmentNumber = emdiMatch.Groups["segment"].Value;

                // Retrieve Agency Information
                var aginfo = Factory.GetAgencyInformation();
                if (aginfo != null)
                {
                    // Retrieve Other Segment
                    var segment = bookingFile.Segments.FirstOrDefault(s => s.SegmentNumber == int.Parse(segmentNumber));
                    // A missing agency, an unknown segment number or a segment that is not an
                    // OtherSegment writes no message, leaving txtResponse unchanged.
                    if (segment != null)
                    {
                        if (segment is OtherSegment)
                        {
                            // Disposed in the outer finally, which runs after the inner finally,
                            // so the client is still open when UnIssueEMD needs it.
                            var client = new EMDQuotaServiceClient();
                            try
                            {
                                var pcc = factory.GetCurrentPcc();
                                var airline = ((OtherSegment)segment).VendorCode;
                                // success is set only once the terminal confirms; issue is set
                                // only when the service accepts the reservation; the inner finally
                                // reads both.
                                var success = false;
                                var issue = false;

                                try
                                {

                                    // checking if quota is available
                                    var quota = client.GetCurrentQuota(pcc, aginfo.AgencyAccountNumber, aginfo.IsoCountryCode, airline, TOKEN);
                                    // Quota > 0
                                    if (quota > 0)
                                    {
                                        issue = client.IssueEMD(pcc, aginfo.AgencyAccountNumber, aginfo.IsoCountryCode, airline, TOKEN);
                                        if (issue)
                                        {
                                            // Issue EMD Command
                                            var commandResponse = factory.SendTerminalCommand(txtEMDI.Text);

                                            // Only the first response line is checked for "EMD
                                            // GENERATED".
                                            if (commandResponse.Any() && commandResponse.First().Contains("EMD GENERATED"))
                                            {
                                                txtResponse.Text = Settings.Default.EMD_SUCCESS_MSG;
                                                success = true;
                                            }
                                            else
                                            {
                                                // On failure, every terminal line is shown below the
                                                // failure message, one per line.
                                                txtResponse.Text = Settings.Default.EMD_FAILURE_MSG + Environment.NewLine + (commandResponse.Count() > 0 ? commandResponse.Aggregate((m, n) => m + Environment.NewLine + n) : String.Empty);
                                            }
                                        }
                                        else
                                        {
                                            txtResponse.Text = Settings.Default.EMD_FAILURE_MSG;
                                        }
                                    }
                                    else
                                    {
                                        txtResponse.Text = Settings.Default.EMD_FAILURE_MSG + Environment.NewLine + Settings.Default.NO_QUOTA_MSG;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Covers exceptions from the quota service and the terminal
                                    // alike; the full exception text is shown.
                                    txtResponse.Text = Settings.Default.EMD_FAILURE_MSG + Environment.NewLine + ex.ToString();
                                }
                                finally
                                {
                                    // Unissue EMD 
                                    if (!success)
                                    {
                                        // Releases the reserved quota when IssueEMD succeeded but
                                        // the terminal did not confirm or a later call threw; an
                                        // exception before IssueEMD leaves issue false, so nothing
                                        // is released.
                                        if (issue)
                                        {
                                            client.UnIssueEMD(pcc, aginfo.AgencyAccountNumber, aginfo.IsoCountryCode, airline, TOKEN);
                                        }
                                    }
                                }
                            }
                            finally
                            {
                                ((IDisposable)client).Dispose();
                            }
                        }
                    }
                }
            }
            else
            {
                // A command without the "EMDI…/SM<digits>" shape never contacts the quota service.
                txtResponse.Text = Settings.Default.EMD_FAILURE_MSG + Environment.NewLine + "Invalid EMDI Command";
            }

            // Reload Booking File
            bookingFile = factory.RetrieveBookingFile(bookingFile.RecordLocator);

            // Reload Quota
            LoadQuota(bookingFile);
            progressRing.IsActive = false;
            btnSubmit.IsEnabled = true;
        }

        /// <summary>
        /// Refresh Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Refresh_Click(object sender, RoutedEventArgs e)
        {
            LoadCurrentQuota();
        }

        private void LoadCurrentQuota()
        {
            // Replaces the factory on every refresh instead of reusing the one the Factory getter
            // may have created.
            Factory = new ElsavanDesktopFactory("SD37PR");

            // Getting current booking file
            var bookingFile = Factory.RetrieveCurrentBookingFile();

            // With no open booking file, the quota labels are left as they were.
            if (bookingFile != null)
            {
                // Load Quota
                LoadQuota(bookingFile);
            }
        }

        /// <summary>
        /// Close Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
