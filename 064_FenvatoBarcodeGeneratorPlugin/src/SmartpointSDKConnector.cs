/*
 * Object exposed to the embedded page as "spHelper". It takes the current booking from the
 * terminal connection and serializes booking, segment timetable and ticket data to JSON with
 * Json.NET, skipping reference loops. Properties named in a per-instance ignore list are left out
 * of the PNR output, and callers can change that list between calls. It also moves images and HTML
 * on and off the clipboard on dedicated STA threads, turns a local logo file into a data URI, and
 * opens downloaded PDFs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Media.Imaging;
using SmartpointHelpers = Fenvato.Smartpoint.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Fenvato.Barcode.Generator.Plugin.Model;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.Barcode.Generator.Plugin.Helpers;

namespace Fenvato.Barcode.Generator.Plugin
{
    public class SmartpointSDKConnector
    {
        /// <summary>
        /// Per-instance list, so each connector has its own ignore set; it feeds
        /// IgnorePropertiesResolver on every GetCurrentPnr call.
        /// </summary>
        private List<string> ignoreProperties = null;

        public SmartpointSDKConnector()
        {
            // Default exclusions applied to every PNR serialization unless RemoveIgnoreProperty
            // takes them out.
            ignoreProperties = new List<string>() {"CarRentalSegments", "Keywords", "Address",
                "PhoneNumber", "HoursOfOperation", "MaskedCreditCardNumber", "FormOfPayment"};
        }

        /// <summary>
        /// The version string is passed unchanged to the timetable lookup for each segment.
        /// </summary>
        public string GetCurrentPnr(string airAvailabilityVersion = "19")
        {
            var communication = SmartpointHelpers.UI.UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory as ElsavanDesktopFactory;

            var bookingFile = communication.RetrieveCurrentBookingFile();
            List<SegmentTimeTable> listSegment = new List<SegmentTimeTable>();
            // Each air segment produces one timetable entry, tagged with the segment's number so
            // the page can match the two lists.
            foreach(AirSegment segment in bookingFile.AirSegments)
            {
                SegmentTimeTable segmentTimeTable = BookingFileHelper.GetTimeTableInformation(segment, airAvailabilityVersion);
                segmentTimeTable.SegmentNumber = segment.SegmentNumber;
                listSegment.Add( segmentTimeTable );
            }
            

            // A new resolver is built from a snapshot of the list on each call, so add and remove
            // calls take effect on the next serialization.
            var settings = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.None,
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                ContractResolver = new IgnorePropertiesResolver(ignoreProperties.ToArray())
            };
            var combinedResult = new ObjectDisplayResult<BookingFile, List<SegmentTimeTable>>(bookingFile, listSegment);
            // The JSON pairs the booking with its timetable list, without the ignored properties
            // and with any cyclic references dropped.
            return JsonConvert.SerializeObject(combinedResult, settings);
        }
        /// <summary>
        /// Add propery name to ignore list
        /// </summary>
        /// <param name="property">Propery Name</param>
        public void AddIgnoreProperty(string property)
        {
            // List semantics: adding an existing name adds a duplicate, which the resolver's set
            // collapses.
            ignoreProperties.Add(property);
        }

        /// <summary>
        /// Remove propery name from ignore list
        /// </summary>
        /// <param name="property">Propery Name</param>
        public void RemoveIgnoreProperty(string property)
        {
            ignoreProperties.Remove(property);
        }

        /// <summary>
        /// Get the ignore propery list
        /// </summary>
        /// <returns></returns>
        public string[] GetIgnoreProperties()
        {
            return ignoreProperties.ToArray();
        }

        public string GetVersion()
        {
            var appVersion = "1.43";
            return appVersion;
        }

        /// <summary>
        /// Returns silently for an empty path, a non-PDF extension or a missing file; otherwise the
        /// file is opened with its associated application.
        /// </summary>
        public void LaunchPdf(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
                return;

            string fullPath = Path.GetFullPath(filePath);
            // The extension check ignores case, so "ticket.PDF" passes.
            if (!string.Equals(Path.GetExtension(fullPath), ".pdf", StringComparison.OrdinalIgnoreCase)
                || !File.Exists(fullPath))
                return;

            using (Process plugIn = new Process())
            {
                plugIn.StartInfo.FileName = "explorer";
                // The path is quoted so spaces in folder names stay one argument; disposing the
                // Process object does not end the launched program.
                plugIn.StartInfo.Arguments = "\"" + fullPath + "\"";
                plugIn.Start();
            }
        }

        /// <summary>
        /// Ticket data for the current booking, serialized as JSON.
        /// </summary>
        public string GetTicketInformations()
        {
            try
            {
                var communication = SmartpointHelpers.UI.UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory as ElsavanDesktopFactory;

                var bookingFile = communication.RetrieveCurrentBookingFile();

                var ticketService = new TicketService();
                var result = ticketService.GetTicketInformation(bookingFile, "19");


                var settings = new JsonSerializerSettings
                {
                    TypeNameHandling = TypeNameHandling.None,
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                };
                return JsonConvert.SerializeObject(result, settings);
            }
            catch (Exception)
            {
                // Any failure, including no sign-on or no booking, yields an empty JSON array "[]"
                // instead of an exception.
                return JsonConvert.SerializeObject(new List<IssuedTicket>());
            }
           
        }

        /// <summary>
        /// Returns the clipboard's HTML text, or an empty string when none is present.
        /// </summary>
        public string GetTqClipboard()
        {
            string copiedText = string.Empty;

            // Create a thread so its can read the clipboard
            Thread thread = new Thread(() =>
            {
                if (System.Windows.Clipboard.ContainsText(TextDataFormat.Html))
                    copiedText = System.Windows.Clipboard.GetText(TextDataFormat.Html);
            });

            // Clipboard access requires an STA thread, and bound calls arrive on other threads, so
            // a dedicated STA thread does the read and Join blocks until copiedText is set.
            thread.SetApartmentState(ApartmentState.STA);

            thread.Start();
            thread.Join();
            return copiedText;
        }

        /// <summary>
        /// Decodes the Base64 data (invalid input throws FormatException), re-encodes it as PNG and
        /// places it on the clipboard as a WPF bitmap.
        /// </summary>
        public void SetImageToClipboard(string base64Image)
        {
            Image img;
            using (var stream = new MemoryStream(Convert.FromBase64String(base64Image)))
            {
                img = Image.FromStream(stream);
                using (MemoryStream memory = new MemoryStream())
                {
                    img.Save(memory, System.Drawing.Imaging.ImageFormat.Png);
                    memory.Position = 0;
                    var bitmapImage = new BitmapImage();
                    bitmapImage.BeginInit();
                    bitmapImage.StreamSource = memory;
                    // OnLoad reads the whole stream during EndInit, so the bitmap stays valid
                    // after the memory stream is disposed.
                    bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                    bitmapImage.EndInit();
                    // Freezing lets the bitmap be used from the separate STA clipboard thread
                    // created below.
                    bitmapImage.Freeze();
                    Thread thread = new Thread(() => System.Windows.Clipboard.SetImage(bitmapImage));
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.Start();
                    thread.Join();
                }
            }
        }

        /// <summary>
        /// Looks in a "Logo" folder next to the plugin assembly; a missing folder makes the file
        /// search throw.
        /// </summary>
        public string GetLogo()
        {
            var logoDir = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Logo");
            var imageExtensions = new string[] { "jpg", "jpeg", "png", "gif", "tiff", "bmp", "svg" };

            // Non-recursive search, grouped by extension in array order, so a jpg is chosen before
            // a png when both exist.
            var images = GetFilesFrom(logoDir, imageExtensions, false);
            if (images.Any())
            {
                using (Image image = Image.FromFile(images.First()))
                {
                    var fileInfo = new FileInfo(images.First());
                    using (MemoryStream m = new MemoryStream())
                    {
                        image.Save(m, image.RawFormat);
                        byte[] imageBytes = m.ToArray();

                        // Convert byte[] to Base64 String
                        string base64String = Convert.ToBase64String(imageBytes);

                        // Builds a data URI from the file extension, e.g. logo.png gives
                        // "data:image/png;base64,...", ready for an img src.
                        return $"data:image/{fileInfo.Extension.TrimStart('.')};base64,{base64String}";
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Unlike GetTicketInformations, this method has no catch, so lookup or sign-on failures
        /// propagate to the caller.
        /// </summary>
        public string GetManualTicketInformation(string ticketNumber)
        {
            var communication = SmartpointHelpers.UI.UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory as ElsavanDesktopFactory;

            var bookingFile = communication.RetrieveCurrentBookingFile();
            List<IssuedTicket> result = new List<IssuedTicket> ();
            var ticketService = new TicketService();
            // The empty list created above is replaced by the service result.
            result = ticketService.GetExchangeTicketInformation(ticketNumber, bookingFile, "19");
            

            var settings = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.None,
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            };
            return JsonConvert.SerializeObject(result, settings);
        }
        /// <summary>
        /// Runs one search per extension using the pattern "*.ext" and concatenates the results in
        /// filter order.
        /// </summary>
        static string[] GetFilesFrom(string searchFolder, string[] filters, bool isRecursive)
        {
            List<String> filesFound = new List<String>();
            var searchOption = isRecursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
            foreach (var filter in filters)
            {
                filesFound.AddRange(Directory.GetFiles(searchFolder, string.Format("*.{0}", filter), searchOption));
            }
            return filesFound.ToArray();
        }
    }
}
