/*
 * Renders the outcome of a car sell as a terminal paragraph. It finds the booked car segment that
 * matches the requested one and writes its details as text lines, then fills the error and
 * information spans from the response, and asks the host to refresh the booking file. Spans that
 * have nothing to show are removed from the paragraph. Optional segment fields are looked up by
 * code and formatted one way for each code, and a field that is absent yields an empty string,
 * which is never printed. The back link returns either to the previous terminal screen or to the
 * shared advanced sell window.
 */
namespace Fenvato.Smartpoint.Plugins.CarSell
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Input;

    using Fenvato.Smartpoint.Common;
    using Fenvato.Smartpoint.Plugins.CarSell.Properties;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Factory;

    /// <summary>
    /// SegmentSellResponse Component
    /// </summary>
    public partial class SegmentSellResponse : SmartParagraph
    {       
        #region Private Properties

        /// <summary>
        /// Gets or sets the file response.
        /// </summary>
        /// <value>The file response.</value>
        private BookingFileResponse FileResponse { get; set; }

        /// <summary>
        /// Gets or sets the last segment.
        /// </summary>
        /// <value>The last segment.</value>
        private CarRentalSegment LastSegment { get; set; }

        /// <summary>
        /// Gets or sets the parent.
        /// </summary>
        /// <value>The parent.</value>
        private SmartParagraph Parent { get; set; }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the car segment.
        /// </summary>
        /// <value>The car segment.</value>
        public CarRentalSegment CarSegment { get; set; }

        /// <summary>
        /// Gets or sets the Previous screen.
        /// </summary>
        /// <value>The <see cref="PositionedFlowDocument"/> <see cref="TEControl"/> previous screen.</value>
        public PositionedFlowDocument PreviousScreen { get; set; }

        #endregion
        
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SegmentSellResponse"/> class.
        /// </summary>
        /// <param name="bookingFileResponse">The booking file response.</param>
        /// <param name="parent">The parent.</param>
        /// <param name="carSegment">The car segment.</param>
        /// <param name="previousScreen">The previous screen.</param>
        public SegmentSellResponse(BookingFileResponse bookingFileResponse, 
            SmartParagraph parent, 
            CarRentalSegment carSegment,
            PositionedFlowDocument previousScreen)
        {
            // This must run first: the spans used below are created from the markup.
            this.InitializeComponent();

            this.FileResponse = bookingFileResponse;
            this.Parent = parent;
            this.CarSegment = carSegment;
            this.PreviousScreen = previousScreen;
            
            // Details are shown only for a successful car sell whose booking file has segments.
            // The first booked car segment with the same start, end, pseudo type code and vendor
            // code as the requested one is taken as the sold segment.
            if (bookingFileResponse.CarSegmentSellSucceeded && bookingFileResponse.BookingFile.Segments.Count > 0)
            {
                CarRentalSegment lastCarRentalSegment = null;
                foreach (CarRentalSegment carRentalSegment in bookingFileResponse.BookingFile.CarRentalSegments)
                {
                    if (carRentalSegment.StartDateTime == carSegment.StartDateTime
                    && carRentalSegment.EndDateTime == carSegment.EndDateTime
                    && carRentalSegment.CarType.PseudoTypeCode == carSegment.CarType.PseudoTypeCode
                    && carRentalSegment.Vendor.Code == carSegment.Vendor.Code)
                    {
                        lastCarRentalSegment = carRentalSegment;
                        break;
                    }
                }

                this.LastSegment = lastCarRentalSegment;

                // AddLines reads LastSegment without a null check, so it runs only when the match
                // above found a segment; otherwise the details span is removed.
                if (this.LastSegment != null)
                {
                    this.AddLines();
                }
                else
                {
                    this.Inlines.Remove(this.CarSegmentInfoSpan);
                }
            }
            else
            {
                // A failed sell, or a booking file with no segments, shows no car details, only
                // the messages.
                this.Inlines.Remove(this.CarSegmentInfoSpan);
            }
            
            // The paragraph binds to itself, so the markup can bind to `CarSegment` and the other
            // properties directly.
            this.DataContext = this;
            this.LoadMessages();

            this.ReloadPnr();
        }

        #endregion

        private void ReloadPnr()
        {
            // The refresh is requested only for successful responses. Any exception from the host
            // command is swallowed, so the response paragraph is still built.
            if (this.FileResponse.Successful)
            {
                var parameters = new Dictionary<string, object>();
                parameters.Add("BOOKINGFILE", this.FileResponse.BookingFile);
                try
                {
                    App.HostContainer.InvokePluginCommand("REFRESHPNR", parameters);
                }
                catch (Exception)
                {
                }
            }
        }

        #region Methods

        /// <summary>
        /// Adds the lines.
        /// </summary>
        private void AddLines()
        {
            // This builds the first details line by appending fields in a fixed order. Because
            // `AddLines` is only called after a successful sell, the " SS" part below is always
            // present here.
            string textEditorCommand = " CCR";
            textEditorCommand += " " + this.LastSegment.Vendor.Code;
            textEditorCommand += this.FileResponse.CarSegmentSellSucceeded ? " SS" : string.Empty;
            textEditorCommand += this.LastSegment.SegmentNumberOfCars;
            textEditorCommand += "  " + this.LastSegment.Location.Code;
            textEditorCommand += " " + Common.formatedDate(this.LastSegment.StartDateTime);
            textEditorCommand += "-" + Common.formatedDate(this.LastSegment.EndDateTime);
            textEditorCommand += " " + this.LastSegment.CarType;

            // An absent optional field adds an empty string, so it simply drops out of the line.
            textEditorCommand += this.GetOptionalFiled("BS", null);
            textEditorCommand += this.GetOptionalFiled("ID", null);

            textEditorCommand += "/PUP" 
                + "-" + this.LastSegment.Location.Code;

            // The location number is padded to two digits; for example, 7 becomes "07".
            textEditorCommand += Common.GetLocationCategoryOneLetter(this.LastSegment.LocationCategory) 
                + this.LastSegment.LocationNumber.ToString("00");

            textEditorCommand += this.GetOptionalFiled("DO", null);

            textEditorCommand += "/ARR" 
                + "-" + Common.formatedTime(this.LastSegment.StartDateTime);

            // Only the first air segment of the booking file is used, and its flight number is
            // padded to four digits; for example, 123 becomes "0123".
            if (this.FileResponse.BookingFile.AirSegments.Count > 0)
            {
                var airSegment = this.FileResponse.BookingFile.AirSegments.First();
                textEditorCommand += "-" + airSegment.Carrier.Code + " " + airSegment.FlightNumber.ToString("0000");
            }

            textEditorCommand += this.GetOptionalFiled("CD", null);
            textEditorCommand += this.GetOptionalFiled("SI", null);
            textEditorCommand += "/RC" + "-" + this.LastSegment.RateCode;
            textEditorCommand += this.GetOptionalFiled("FT", null);
            textEditorCommand += this.GetOptionalFiled("SQ", null);
            textEditorCommand += "/DT" 
                + "-" + Common.formatedTime(this.LastSegment.EndDateTime);
            textEditorCommand += this.GetOptionalFiled("DC", null);
            textEditorCommand += this.GetOptionalFiled("GT", null);

            this.AddLinesWithLineBreak(textEditorCommand);

            // The "NL" key is handled by its own case in `GetOptionalFiled`, which writes "/NM-"
            // followed by the description and then the "NF" field.
            this.AddLinesWithLineBreak(this.GetOptionalFiled("NL", string.Empty));
            this.AddLinesWithLineBreak(this.GetOptionalFiled("RG", null));

            // This line is always added, even when the confirmation number is null; in that case
            // it reads "/CF-".
            this.AddLinesWithLineBreak("/CF" + "-" + this.LastSegment.ConfirmationNumber);

            this.AddLinesWithLineBreak(this.GetOptionalFiled("BR", null));
            this.AddLinesWithLineBreak(this.GetOptionalFiled("AT", null));
            // These two fields are printed under a different code than the key they are looked up
            // by.
            this.AddLinesWithLineBreak(this.GetOptionalFiled("EV", "EVV"));
            this.AddLinesWithLineBreak(this.GetOptionalFiled("VN", "VC"));
            this.AddLinesWithLineBreak(this.GetOptionalFiled("AN", null));

            this.AddLinesWithLineBreak(this.GetOptionalFiled("BN", null));

            // With an empty alternative code these fields print their bare description, with no
            // "/code-" prefix.
            this.AddLinesWithLineBreak(this.GetOptionalFiled("DE", string.Empty));
            this.AddLinesWithLineBreak(this.GetOptionalFiled("CO", string.Empty));
        }

        /// <summary>
        /// Adds the lines with line break.
        /// </summary>
        /// <param name="text">The text.</param>
        private void AddLinesWithLineBreak(string text)
        {
            // Null or empty text adds nothing, so absent optional fields leave no blank lines.
            if (!string.IsNullOrEmpty(text))
            {
                this.CarSegmentInfoSpan.Inlines.Add(new Run(text));
                this.CarSegmentInfoSpan.Inlines.Add(new LineBreak());
            }
        }

        /// <summary>
        /// Gets the optional filed.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="alternativeTextCode">The alternative text code.</param>
        /// <returns>
        /// A formated optional field in case that exists
        /// </returns>
        private string GetOptionalFiled(string key, string alternativeTextCode)
        {
            string result = string.Empty;

            try
            {
                // `Single` throws when there is no match or more than one. The catch then returns
                // an empty string, so both a missing field and a duplicated field are left out.
                Keyword keyword = this.LastSegment.OptionalData.Where(p => p.Code == key).Single();

                if (keyword != null)
                {
                    switch (key)
                    {
                        case "NL":
                            // For example, a description "A B" and an "NF" field giving "/NF-X"
                            // produce "/NM-A B /NF-X". Without "NF" the result ends in a trailing
                            // space.
                            result = "/" 
                                + "NM" + 
                                "-" 
                                + keyword.Description 
                                + " " 
                                + this.GetOptionalFiled("NF", null);
                            break;
                            
                        default:
                            // For key "BS" with description "Q", a null alternative gives "/BS-Q"
                            // and an empty one gives "Q". For key "EV" with the alternative "EVV"
                            // the result is "/EVV-Q".
                            if (alternativeTextCode == null)
                            {
                                result = "/" + keyword.Code + "-" + keyword.Description;
                            }
                            else if (alternativeTextCode == string.Empty)
                            {
                                result = keyword.Description;
                            }
                            else
                            {
                                result = "/" + alternativeTextCode + "-" + keyword.Description;
                            }

                            break;
                    }
                }

                return result;
            }
            catch
            {
                return result;
            }
        }

        /// <summary>
        /// Loads the messages.
        /// </summary>
        private void LoadMessages()
        {
            // A null message list removes its span. An empty but non-null list keeps the span in
            // place with no content.
            if (this.FileResponse.ErrorMessages != null)
            {
                foreach (string rs in this.FileResponse.ErrorMessages)
                {
                    this.ErrorSpan.Inlines.Add(new Run(rs));
                    this.ErrorSpan.Inlines.Add(new LineBreak());
                }
            }
            else
            {
                this.Inlines.Remove(this.ErrorSpan);
            }
            
            if (this.FileResponse.InformationMessages != null)
            {
                foreach (string rs in this.FileResponse.InformationMessages)
                {
                    this.InformationSpan.Inlines.Add(new Run(rs));
                    this.InformationSpan.Inlines.Add(new LineBreak());
                }
            }
            else
            {
                this.Inlines.Remove(this.InformationSpan);
            }
        }

        #endregion

        #region Event Methods

        /// <summary>
        /// Handles the MouseLeftButtonDown event of the BackLink control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void BackLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // When a parent paragraph exists, the previous terminal screen is restored. Otherwise
            // the shared advanced sell window is shown again, which requires `CarSell.Execute` to
            // have created it.
            if (this.Parent != null)
            {
                App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, this.PreviousScreen, true);
            }
            else
            {
                CarSell.AdvancedSell.Show();
            }
        }
        #endregion
    }
}
