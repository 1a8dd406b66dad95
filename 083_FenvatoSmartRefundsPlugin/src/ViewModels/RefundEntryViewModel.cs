/*
 * Backs the refund entry dialog, whose three tabs are chosen by index: 0 is full refund, 1 is
 * partial refund, and any other value is cancel refund. SendCommand is enabled only while
 * ValidateForm accepts the current tab's fields. Executing it builds a host command, sends it
 * through Helper.SendAndReceiveTerminalCommand, clears the terminal control, and has ReadResponse
 * render the reply lines in MainStackPanelContent as rows of labels and upper-case text boxes. On
 * the partial tab that rendered screen is state: the next Send flattens the edited rows back into
 * a command, and changing tab empties it so Send starts over.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Documents;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Globalization;

using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.SmartRefunds.Plugin.Common;
using Fenvato.MvvmHelper;


namespace Fenvato.SmartRefunds.Plugin.ViewModels
{
    public sealed class RefundEntryViewModel : ViewModelBase
    {
        #region Private Variable Declaration

        /// <summary>
        /// Full refund inputs: the ticket, the issue date in ddMMMyy form, and an optional
        /// cancellation charge and PCC, which are appended as /X and /OW.
        /// </summary>
        string frticketNo;
        string frdateofIssue;
        string frcancellationCharge;
        string frownPCC;

        /// <summary>
        /// Partial refund inputs. They are used only for the first request, before any response
        /// screen is shown.
        /// </summary>
        string prticketNo;
        string prdateofIssue;
        string prownPCC;

        string crticketNo;

        bool isRequestButtonEnabled;
        int selectedTabIndex;

        RelayCommand sendCommand;
        RelayCommand cancelCommand;
        /// <summary>
        /// Holds the last command built by SendAction; each send overwrites it.
        /// </summary>
        private string comm = string.Empty;

        /// <summary>
        /// Rendered host response with one horizontal StackPanel per line. Each holds Labels and
        /// TextBoxes, and each TextBox Tag keeps the field's original dotted text.
        /// </summary>
        StackPanel mainStackPanelContent;
       
        #endregion

        #region Constructor

        public RefundEntryViewModel ()
        {
            // MainStackPanelContent is still null here, so the setter's clearing step does
            // nothing.
            this.SelectedTabIndex = 0;
            this.IsRequestButtonEnabled = true;
        }

        #endregion

        #region Bindable Public Properties

        public StackPanel MainStackPanelContent
        {
            get
            {
                return this.mainStackPanelContent;
            }
            set
            {
                this.mainStackPanelContent = value;
                this.OnPropertyChanged("MainStackPanelContent");
            }
        }

        public string FRTicketNo
        {
            get
            {
                return frticketNo;
            }

            set
            {
                frticketNo = value;
                this.OnPropertyChanged("FRTicketNo");
            }
        }

        public string FRDateofIssue
        {
            get
            {
                return frdateofIssue;
            }

            set
            {
                frdateofIssue = value;
                this.OnPropertyChanged("FRDateofIssue");
            }
        }

        public string FRCancellationCharge
        {
            get
            {
                return frcancellationCharge;
            }

            set
            {
                frcancellationCharge = value;
                this.OnPropertyChanged("FRCancellationCharge");
            }
        }

        public string FROwnPCC
        {
            get
            {
                return frownPCC;
            }

            set
            {
                frownPCC = value;
                this.OnPropertyChanged("FROwnPCC");
            }
        }

        public string PRTicketNo
        {
            get
            {
                return prticketNo;
            }

            set
            {
                prticketNo = value;
                this.OnPropertyChanged("PRTicketNo");
            }
        }

        public string PRDateofIssue
        {
            get
            {
                return prdateofIssue;
            }

            set
            {
                prdateofIssue = value;
                this.OnPropertyChanged("PRDateofIssue");
            }
        }

        public string PROwnPCC
        {
            get
            {
                return prownPCC;
            }

            set
            {
                prownPCC = value;
                this.OnPropertyChanged("PROwnPCC");
            }
        }

        public string CRTicketNo
        {
            get
            {
                return crticketNo;
            }

            set
            {
                crticketNo = value;
                this.OnPropertyChanged("CRTicketNo");
            }
        }

        /// <summary>
        /// Gets or Sets IsRequestButtonEnabled
        /// </summary>
        public bool IsRequestButtonEnabled
        {
            get
            {
                return this.isRequestButtonEnabled;
            }
            set
            {
                this.isRequestButtonEnabled = value;
                this.OnPropertyChanged("IsRequestButtonEnabled");
            }
        }

        /// <summary>
        /// Gets or Sets SelectedTabIndex
        /// </summary>
        public int SelectedTabIndex
        {
            get
            {
                return selectedTabIndex;
            }
            set
            {
                // Changing tab empties the rows but keeps the panel object. SendAction's partial
                // branch then sees zero children and sends the initial request again.
                selectedTabIndex = value;
                if (this.MainStackPanelContent != null)
                {
                    this.MainStackPanelContent.Children.Clear();
                }
            }
        }

        #endregion

        #region Bindable Public Commands

        /// <summary>
        /// Gets Or sets SendCommand
        /// </summary>
        public RelayCommand SendCommand
        {
            get
            {
                // The command is created once, on first access. ValidateForm is its CanExecute
                // predicate, so Send stays disabled until the active tab's inputs validate. The
                // command parameter is ignored.
                return this.sendCommand ?? (this.sendCommand = new RelayCommand((this.ExecuteSendCommand), (s) => this.ValidateForm()));
            }
        }

        /// <summary>
        /// Gets Or sets Cancel
        /// </summary>
        public RelayCommand CancelCommand
        {
            get
            {
                return this.cancelCommand ?? (this.cancelCommand = new RelayCommand(this.ExecuteCancelCommand));
            }
        }

        #endregion

        #region Execute Methods

        /// <summary>
        /// This method handles the SendCommand.
        /// </summary>
        /// <param name="parameter">command parameter</param>
        void ExecuteSendCommand(object parameter)
        {
            this.SendAction();
        }

        private void SendAction()
        {
            try
            {
                //Full Refund
                if (this.SelectedTabIndex.ToString() == "0")
                {
                    // This is the base form without optional parts; the branches below replace it
                    // when a charge, a PCC or both are given. With ticket 12345678901, charge 25
                    // and no PCC, the command becomes TRNE12345678901/D + date + /RF/X25.
                    comm = "TRNE" + this.FRTicketNo + "/D" + this.FRDateofIssue + "/RF";                    
                    if (!string.IsNullOrEmpty(this.FRCancellationCharge) && !string.IsNullOrEmpty(this.FROwnPCC))
                    {
                        comm = "TRNE" + this.FRTicketNo + "/D" + this.FRDateofIssue + "/RF/X" + this.FRCancellationCharge + "/OW" + this.FROwnPCC;
                    }
                    else if (!string.IsNullOrEmpty(this.FRCancellationCharge) && string.IsNullOrEmpty(this.FROwnPCC))
                    {
                        comm = "TRNE" + this.FRTicketNo + "/D" + this.FRDateofIssue + "/RF/X" + this.FRCancellationCharge;
                    }
                    else if (string.IsNullOrEmpty(this.FRCancellationCharge) && !string.IsNullOrEmpty(this.FROwnPCC))
                    {
                        comm = "TRNE" + this.FRTicketNo + "/D" + this.FRDateofIssue + "/RF/OW" + this.FROwnPCC;
                    }
                    this.ExecuteFullRefund(comm);
                }
                else if (this.SelectedTabIndex.ToString() == "1")
                {
                    // No rendered screen exists yet, either because nothing was sent or because a
                    // tab change cleared it. The initial partial request is sent, and it has no /D
                    // before the date.
                    if (this.MainStackPanelContent == null || this.MainStackPanelContent.Children.Count == 0)
                    {
                        comm = "TRNE" + this.PRTicketNo + "/" + this.PRDateofIssue;                        
                        if (!string.IsNullOrEmpty(PROwnPCC))
                        {
                            comm = "TRNE" + this.PRTicketNo + "/" + this.PRDateofIssue + "/OW" + this.PROwnPCC;
                        }
                        this.ExecutePartialRefund(comm);
                    }
                    else
                    {
                        //Partial Refund
                        comm = MakeStringfromStackpanel();
                        // Once a response is shown, the edited rows themselves become the command.
                        this.ExecutePartialRefund(comm);
                    }
                }
                else
                {
                    // A cancel refund sends only the ticket number after TRNC.
                    comm = "TRNC" + this.CRTicketNo;
                    this.ExecuteCancelRefund(comm);
                }
            }
            catch (Exception ex)
            {
                // Any exception while building or sending is shown in a dialog instead of escaping
                // the command.
                UIHelper.Instance.ShowExceptionDialog(ex);
            }
        }

        /// <summary>
        /// This method handles the CancelCommand.
        /// </summary>
        /// <param name="parameter">command parameter</param>
        void ExecuteCancelCommand(object parameter)
        {
            // Plugin sets GlobalHandler when Smartpoint is ready. Closing through it also resets
            // the Handler's static window fields.
            Helper.GlobalHandler.CancelRefundEntryWindow();
        }

        #endregion

        #region Private Methods

        private bool ValidateForm()
        {
            bool isValid = true;
            // Full Refund
            if (this.SelectedTabIndex.ToString() == "0")
            {
                // As CanExecute this runs with unset fields. The Validate helpers return false on
                // null before any Length access is reached.
                isValid = this.Validate_FullRefund();
            }
            else if (this.SelectedTabIndex.ToString() == "1")
            {
                // Partial Refund
                isValid = this.Validate_PartialRefund();
                // The header fields must pass first; only then is each rendered row's amount box
                // checked.
                if (isValid && this.MainStackPanelContent != null)
                {
                    foreach (UIElement uiElement in this.MainStackPanelContent.Children)
                    {
                        if (uiElement is StackPanel)
                        {
                            // Reset for each row, so a text box is matched only against a label
                            // earlier in the same row.
                            string labelValue = string.Empty;
                            if (uiElement is StackPanel)
                            {
                                foreach (UIElement element in (uiElement as StackPanel).Children)
                                {
                                    // Only labels longer than 12 trimmed characters name a field.
                                    // Their first 10 characters are the key that
                                    // CheckDecimalTextbox looks up; for example, a label starting
                                    // "CREDIT AMT" gives the key "CREDIT AMT".
                                    if (element is Label && element is Label && (element as Label).Content != null && (element as Label).Content.ToString().Trim().Length > 12)
                                    {
	                                    labelValue = (element as Label).Content.ToString().Trim().Substring(0, 10);
                                    }
                                    else if (element is TextBox && CheckDecimalTextbox(labelValue) && element is TextBox && !string.IsNullOrEmpty((element as TextBox).Text.ToString()))
                                    {
                                        // Only non-empty boxes after a listed label reach this
                                        // point. IsDecimal accepts any text, so this check passes
                                        // for every value.
                                        isValid = Validate.IsDecimal((element as TextBox).Text.ToString());
                                        if (!isValid)
                                        {
                                            break;
                                        } 
                                    }
                                }
                            }
                            // Scanning stops at the first row that fails.
                            if (!isValid)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                isValid = this.Validate_CancelRefund();
            }
            return isValid;
        }

        private bool Validate_FullRefund()
        {
            bool isValid = true;
            CultureInfo culture = new CultureInfo("en-GB");
            // The ticket must be all digits and at least 11 characters long. The && skips Length
            // when IsNumeric has already rejected null.
            isValid = Validate.IsNumeric(this.FRTicketNo) && this.FRTicketNo.Length > 10;

            DateTime passedDate;
            // The date must parse exactly as ddMMMyy with en-GB month abbreviations and be longer
            // than 6 characters; any failure makes the tab invalid.
            if (isValid && !string.IsNullOrEmpty(this.FRDateofIssue) && System.DateTime.TryParseExact(this.FRDateofIssue.ToString(), "ddMMMyy", culture, System.Globalization.DateTimeStyles.None, out passedDate))
            {
                if (this.FRDateofIssue.Length > 6)
                {
                    // An issue date equal to or later than the current moment is rejected.
                    if (System.DateTime.Compare(Convert.ToDateTime(this.FRDateofIssue, culture), System.DateTime.Now) < 0)
                    {
                        isValid = true;
                    }
                    else
                    {
                        isValid = false;
                    }
                }
                else
                {
                    isValid = false;
                }
            }
            else
            {
                isValid = false;
            }

            if (isValid && !string.IsNullOrEmpty(this.FRCancellationCharge))
            {
                // The charge is optional; only a non-empty one is passed to IsDecimal.
                isValid = Validate.IsDecimal(this.FRCancellationCharge.ToString());
            }
            return isValid;
        }

        private bool Validate_PartialRefund()
        {
            bool isValid = true;
            CultureInfo culture = new CultureInfo("en-GB");
            // The ticket and date rules match the full refund tab. The partial tab's PCC is not
            // checked.
            isValid = Validate.IsNumeric(this.PRTicketNo) && this.PRTicketNo.Length > 10;

            DateTime passedDate;
            if (isValid && !string.IsNullOrEmpty(this.PRDateofIssue) && System.DateTime.TryParseExact(this.PRDateofIssue.ToString(), "ddMMMyy", culture, System.Globalization.DateTimeStyles.None, out passedDate))
            {
                if (this.PRDateofIssue.Length > 6)
                {
                    if (System.DateTime.Compare(Convert.ToDateTime(this.PRDateofIssue, culture), System.DateTime.Now) < 0)
                    {
                        isValid = true;
                    }
                    else
                    {
                        isValid = false;
                    }
                }
                else
                {
                    isValid = false;
                }
            }
            else
            {
                isValid = false;
            }
            return isValid;
        }

        private bool Validate_CancelRefund()
        {
            // Cancel needs only a numeric ticket of at least 11 digits.
            return Validate.IsNumeric(this.CRTicketNo) && this.CRTicketNo.Length > 10;
        }

        /// <summary>
        /// All three Execute methods follow the same sequence: send and collect the reply lines,
        /// clear the terminal emulator control, then render the lines. The refund types differ only
        /// in the command text passed in.
        /// </summary>
        private void ExecutePartialRefund(string text)
        {
            try
            {
                List<string> result = new List<string>();
                
                result = Helper.SendAndReceiveTerminalCommand(text);
                UIHelper.Instance.ClearContent(UIHelper.Instance.CurrentTEControl);
                this.ReadResponse(result);
            }
            catch (Exception ex)
            {
                UIHelper.Instance.ShowExceptionDialog(ex);
            }
        }

        private void ExecuteFullRefund(string text)
        {
            try
            {
                List<string> result = new List<string>();
                
                result = Helper.SendAndReceiveTerminalCommand(text);
                UIHelper.Instance.ClearContent(UIHelper.Instance.CurrentTEControl);
                this.ReadResponse(result);
            }
            catch (Exception ex)
            {
                UIHelper.Instance.ShowExceptionDialog(ex);
            }
        }

        private void ExecuteCancelRefund(string text)
        {
            try
            {
                List<string> result = new List<string>();
                
                result = Helper.SendAndReceiveTerminalCommand(text);
                UIHelper.Instance.ClearContent(UIHelper.Instance.CurrentTEControl);
                this.ReadResponse(result);
            }
            catch (Exception ex)
            {
                UIHelper.Instance.ShowExceptionDialog(ex);
            }
        }

        /// <summary>
        /// Rebuilds host input from the rendered screen row by row. Labels contribute their text,
        /// taken from the TextBlock for highlighted ones. Text boxes contribute their value padded
        /// with dots to their Tag length, and each row ends with a newline.
        /// </summary>
        private string MakeStringfromStackpanel()
        {
            string entry = string.Empty;
            if (this.MainStackPanelContent != null)
            {
                foreach (UIElement uiElement in this.MainStackPanelContent.Children)
                {
                    if (uiElement is StackPanel && uiElement is StackPanel)
                    {
                        foreach (UIElement element in (uiElement as StackPanel).Children)
                        {
                            if (element is TextBox)
                            {
                                if ((element as TextBox).Text != null && (element as TextBox).Tag != null)
                                {
                                    // An empty field is sent as one dot for each character of its
                                    // original text, so a Tag of "....." gives ".....".
                                    if ((element as TextBox).Text.ToString() == string.Empty)
                                    {
                                        string dotText = string.Empty;

                                        (element as TextBox).Tag.ToString().ToList<char>().ForEach(chr =>
                                        {
                                            dotText += '.';
                                        });

                                        entry += dotText;
                                    }
                                    else
                                    {
                                        // Text "AB" in a field whose Tag is 5 characters yields
                                        // "AB..." through AddDots.
                                        entry = entry + (element as TextBox).Text.ToString() + this.AddDots((element as TextBox).Tag.ToString(), (element as TextBox).Text.ToString());
                                    }
                                }
                            }
                            else if (element is Label && element is Label)
                            {
                                string labelcontent = string.Empty;
                                if ((element as Label).Content != null)
                                {
                                    labelcontent = (element as Label).Content.ToString();
                                }

                                if ((element as Label).Content is TextBlock && (element as Label).Content is TextBlock)
                                {
                                    labelcontent = ((element as Label).Content as TextBlock).Text.ToString();
                                }

                                entry += labelcontent;
                            }
                        }
                        // Carriage returns are stripped below, so rows end up separated by line
                        // feeds only.
                        entry += Environment.NewLine;
                    }
                }
            }
            entry = entry.Replace("\r", string.Empty);
            // '>' is removed here as it is in ReadResponse, so none reaches the host.
            entry = entry.Replace(">", string.Empty);
            return entry;
        }

        /// <summary>
        /// A new panel is built and assigned only after every line is processed. A failure partway
        /// through leaves the previous screen in place and shows the error.
        /// </summary>
        private void ReadResponse(List<string> lines)
        {
            try
            {
                StackPanel sp = new StackPanel();
                string xltaxtags = string.Empty;
                foreach (string line in lines)
                {
                    StackPanel lineSp = new StackPanel { Orientation = Orientation.Horizontal };
                    // The field marker is normalized to '·' and '>' is dropped before splitting.
                    // Every '·' that remains starts an editable field.
                    string tempLine = line.Replace("�", "·");
                    //Removing this extra jank sgn(��) from the side of output;
                    tempLine = tempLine.Replace(">", "");
                    int dotIndex = tempLine.IndexOf("·");

                    if (dotIndex >= 0)
                    {
                        int startIndex = 0;
                        // Fields are consumed left to right. For "AMT ·.....  CUR", the marker is
                        // at 4, so the label is "AMT ·". The field ends at the space at 10, so the
                        // box gets ".....". With no marker after 10, "  CUR" becomes a trailing
                        // label.
                        while (dotIndex >= 0)
                        {
                            Label label = new Label();
                            label.Content = tempLine.Substring(startIndex, dotIndex - startIndex + 1).Replace("\r", string.Empty);
                            if (label.Content != null && label.Content.ToString().Trim().Length > 1)
                            {
                                label.MinWidth = 40;
                            }
                            // The first 32 characters of a refund total line are drawn in dark
                            // orange. The label then holds a TextBlock, which later code unwraps
                            // through its Text.
                            if (label.Content.ToString().Contains("TOTAL CASH REFUND DUE"))
                            {
                                TextEffect textEffect = new TextEffect();
                                textEffect.PositionStart = 0;
                                textEffect.PositionCount = 32;
                                textEffect.Foreground = new SolidColorBrush(Colors.DarkOrange);

                                TextBlock textblock = new TextBlock();
                                textblock.Text = label.Content.ToString();
                                textblock.TextEffects = new TextEffectCollection();
                                textblock.TextEffects.Add(textEffect);
                                label.Content = textblock;
                            }
                            
                            lineSp.Children.Add(label);

                            int secondElement = 0;

                            //Field can end with a space or with a '.' check whichever is close;
                            int firstEndIndex = tempLine.IndexOf(" ", dotIndex + 1);
                            int secondEndIndex = tempLine.IndexOf("·", dotIndex + 1);
                            int xlIndex = tempLine.IndexOf("/ ", dotIndex + 1);
                            
                            // The field ends at whichever comes nearest after the marker: a space,
                            // the next marker or "/ ". A result of -1 means none was found, and
                            // the value then runs to the end of the line.
                            secondElement = this.FindShortest(this.FindShortest(firstEndIndex, secondEndIndex), xlIndex);

                            TextBox txt = new TextBox();

                            string value = secondElement > 0 ? tempLine.Substring(dotIndex + 1, secondElement - dotIndex - 1) : tempLine.Substring(dotIndex + 1);
                            
                            // The next label starts where this field ended.
                            startIndex = secondElement;

                            // When secondElement is -1 the loop ends; otherwise the next marker is
                            // searched from the field's end.
                            dotIndex = secondElement >= 0 ? tempLine.IndexOf("·", secondElement) : -1;
                            //basic Field area ends but a XL area can still exist
                            xltaxtags = string.Empty;
                            // xltaxtags runs from the field's end through two characters past the
                            // next marker. When the field ended right at that marker and "XL"
                            // follows it, the value is "·XL", and SetTextbox blanks the current
                            // box.
                            if (dotIndex >= 0 && tempLine.Length > (dotIndex + 3))
                            {
                                xltaxtags = tempLine.Substring(startIndex, dotIndex - startIndex + 3).Replace("\r", string.Empty);
                            }

                            txt.Text = value;
                            string content = string.Empty;
                            if (label.Content != null)
                            {
                                content = label.Content.ToString();
                                if (label.Content is TextBlock && (label.Content as TextBlock).Text != null)
                                {
                                    content = (label.Content as TextBlock).Text.ToString();
                                }
                            }

                            this.SetTextbox(txt, content.ToString(), xltaxtags);
                            lineSp.Children.Add(txt);

                            // After the last field, any remaining text becomes a trailing label.
                            if (dotIndex < 0 && secondElement > 0)
                            {
                                Label lblendtext = new Label();
                                lblendtext.Content = tempLine.Substring(secondElement).Replace("\r", string.Empty);
                                lineSp.Children.Add(lblendtext);
                            }
                        }
                    }
                    else
                    {
                        // Lines without a marker are shown as a single label, and both refund
                        // total lines are highlighted here.
                        Label label = new Label();
                        label.Content = tempLine.Replace("\r", string.Empty);
                        if (label.Content.ToString().Contains("TOTAL CREDIT REFUND DUE") || label.Content.ToString().Contains("TOTAL CASH REFUND DUE"))
                        {
                            TextEffect textEffect = new TextEffect();
                            textEffect.PositionStart = 0;
                            textEffect.PositionCount = 32;
                            textEffect.Foreground = new SolidColorBrush(Colors.DarkOrange);

                            TextBlock textblock = new TextBlock();
                            textblock.Text = label.Content.ToString();
                            textblock.TextEffects = new TextEffectCollection();
                            textblock.TextEffects.Add(textEffect);
                            label.Content = textblock;
                        }
                        lineSp.Children.Add(label);
                    }
                    sp.Children.Add(lineSp);
                }

                // Assigning the panel raises the change notification. The partial tab's next Send
                // then takes the MakeStringfromStackpanel branch.
                this.MainStackPanelContent = sp;
            }
            catch (Exception ex)
            {
                UIHelper.Instance.ShowExceptionDialog(ex);
            }
        }

        /// <summary>
        /// Returns the smaller of two indices and treats negatives as not found: (10, 7) gives 7,
        /// (10, -1) gives 10, and (-1, -1) gives -1.
        /// </summary>
        private int FindShortest(int spaceIndex, int dotIndex)
        {
            int lastIndex = -1;
            if (spaceIndex > -1 && dotIndex > -1 && spaceIndex <= dotIndex)
            {
                lastIndex = spaceIndex;
            }
            else if (spaceIndex > -1 && dotIndex > -1 && dotIndex <= spaceIndex)
            {
                lastIndex = dotIndex;
            }
            else if (spaceIndex < 0 && dotIndex > -1)
            {
                lastIndex = dotIndex;
            }
            else if (spaceIndex > -1 && dotIndex < 0)
            {
                lastIndex = spaceIndex;
            }
            return lastIndex;
        }

        private void SetTextbox(TextBox textbox, string labelvalue, string xltax)
        {                        
            // The original text, dots included, becomes the Tag and fixes the field's size.
            // MaxLength equals its length and Width is 17 units per character, so "....." gives 5
            // and 85.
            string tag = textbox.Text;
            string value = textbox.Text;
            // Only leading and trailing dots are trimmed, so a prefilled "..AB.." shows as "AB".
            value = value.Trim('.');
            textbox.Text = value;
            if (textbox.Text.ToString().Trim() == "XL")
            {
                textbox.Text = "";
            }
            // Default answers are set for two Y/N prompts. The first needs the trimmed label to
            // match exactly; the second needs the label only to contain the text.
            if (labelvalue.Trim().ToString() == "UNUSED TAXES TO BE REFUNDED Y/N ·")
            {
                textbox.Text = "Y";
            }
            else if (labelvalue.Contains("THIRD SCREEN Y/N ·"))
            {
                textbox.Text = "N";
            } 

            if (xltax.ToString().Trim() == "·XL")
            {
                textbox.Text = "";
            }

            textbox.Tag = tag;
            textbox.MaxLength = tag.Length;
            textbox.CharacterCasing = CharacterCasing.Upper;
            textbox.Width = tag.Length * 17;
        }

        /// <summary>
        /// Pads a typed value back to the field's original length: a tag of length 6 and text "AB"
        /// give "....". Text as long as the tag or longer gets no dots.
        /// </summary>
        private string AddDots(string tag, string text)
        {
            string dotValue = string.Empty;
            if (tag.Length == text.Length)
            {
                return string.Empty;
            }
            for (int i = tag.Length - text.Length; i > 0; i--)
            {
                dotValue += ".";
            }

            return dotValue;
        }

        private bool CheckDecimalTextbox(string labelvalue)
        {
            // Keys are the first 10 characters of a row's label as ValidateForm cuts them, so each
            // entry must be exactly 10 characters, including a trailing space as in "TOTAL TAX ".
            List<string> decimalvalues = new List<string> { "CASH AMT E", "CASH AMT U", "CREDIT AMT", "TOTAL TAX ", "CANCELLATI", "DATE OF RE" };

            if (decimalvalues.Contains(labelvalue))
            {
                return true;
            }
            return false;
        }

        #endregion
     }
}
