namespace Fenvato.Smartpoint.Plugins.FiledFareDisplay
{
    #region NameSpacesAL

    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Input;

    #endregion NameSpaces

    /// <summary>
    /// Class which represents additional fees, which must be separately retrieved
    /// </summary>
    public partial class AdditionalLine : Span
    {
        /// <summary>
        /// DataContext is set after the number so that the command text binds with its value.
        /// </summary>
        public AdditionalLine(int filedFareNumber)
        {
            this.InitializeComponent();
            FiledFareNumber = filedFareNumber;
            this.DataContext = this;
        }
        /// <summary>
        ///  get set properties for Additional command
        /// </summary>
        public string AdditionalFeesCommand
        {
            // For fare 2 this produces "FO2· " (the "·" character followed by a space). The setter
            // ignores any value written to it.
            get { return "FO" + this.FiledFareNumber + "·" + " "; }
            set { }
        }

        /// <summary>
        /// get set method for Filed fare number
        /// </summary>
        public int FiledFareNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Sends a FO avaialble host command to the host
        /// </summary>
        /// <param name="sender">Span that was clicked</param>
        /// <param name="e">Event arguments</param>
        private void Hyperlink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.AdditionalFeesCommand))
            {
                // The command text is never empty, so the guard above always passes.
                App.HostContainer.SendHostCommand(this.AdditionalFeesCommand, App.UIHelper.CurrentTEControl, true);
            }
        }
    }
}
