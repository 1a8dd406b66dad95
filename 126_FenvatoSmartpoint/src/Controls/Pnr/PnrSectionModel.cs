namespace Fenvato.Smartpoint.Controls.Pnr
{
    using System;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Markup;

    using Fenvato.MvvmHelper.ViewModels;
    using Fenvato.Smartpoint.Controls.Pnr.ViewModels;
    using Fenvato.Smartpoint.Helpers.PNR;
    using Fenvato.TravelData;

    /// <summary>
    /// PNR section model.
    /// </summary>
    public class PnrSectionModel : SimpleViewModelBase
    {
        /// <summary>
        /// the pnr section actual width
        /// </summary>
        private double pnrActualWidth;

        /// <summary>
        /// the pnr visibility control
        /// </summary>
        private bool pnrControlVisible;

        /// <summary>
        /// the pnr span control used to set fields
        /// </summary>
        private Span pnrSpanControl;

        /// <summary>
        /// the pnr button style
        /// </summary>
        private System.Windows.Style pnrButtonStyle = (System.Windows.Style)System.Windows.Application.Current.FindResource("BlueColorStyle");

        /// <summary>
        /// Initializes a new instance of the <see cref="PnrSectionModel"/> class.
        /// </summary>
        public PnrSectionModel()
        {
            // The starting width comes from the shared PNR helper, not from the control's own
            // layout.
            this.PnrActualWidth = PnrHelper.Instance.UpdateBorderArea();
        }

        /// <summary>
        /// Gets or sets pnr width
        /// </summary>
        public double PnrActualWidth
        {
            get
            {
                return this.pnrActualWidth;
            }

            set
            {
                this.pnrActualWidth = value;
                this.OnPropertyChanged("PnrActualWidth");
            }
        }

        /// <summary>
        /// Gets or sets the current PNR ViewModel.
        /// </summary>        
        public CurrentPnrScreenVM CurrentPnrVM
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the command button text
        /// </summary>  
        public string CommandButtonText
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the pnr button tooltip
        /// </summary>  
        public string CommandButtonTooltip
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the pnr button submit action
        /// </summary>        
        public Action<BookingFile, Span> PnrButtonSubmit
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the pnr button update action
        /// </summary>
        public Action<BookingFile, Span> PnrButtonUpdate
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the command buttom id
        /// </summary>        
        public string CommandButtonId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether formcontrol is loaded
        /// </summary>
        public bool PnrControlLoaded
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the pnr button style
        /// </summary>
        public System.Windows.Style PnrButtonStyle
        {
            get 
            {
                return this.pnrButtonStyle;
            }
            set 
            { 
                this.pnrButtonStyle = value;
                this.OnPropertyChanged("PnrButtonStyle");
            }
        }

        /// <summary>
        /// Gets a value indicating whether the PNR section line is visible
        /// </summary>
        public bool PnrSectionLineVisible
        {
            get
            {
                // The line shows only when the section is open and a span is set; PnrSpanControl's
                // setter does not raise this property, so a later span change updates the line
                // only on the next PnrControlVisible set.
                return this.pnrControlVisible && (null != this.PnrSpanControl);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether PNR is visible
        /// </summary>
        public bool PnrControlVisible
        {
            get
            {
                return this.pnrControlVisible;
            }

            set
            {
                this.pnrControlVisible = value;
                // An open section gets the red style and a closed one the blue style; both
                // resource keys must exist in the application resources or FindResource throws.
                if (this.pnrControlVisible)
                {
                    PnrButtonStyle = (System.Windows.Style)System.Windows.Application.Current.FindResource("RedColorStyle");
                }
                else
                {
                    PnrButtonStyle = (System.Windows.Style)System.Windows.Application.Current.FindResource("BlueColorStyle");
                }
                // PnrSectionLineVisible is derived from this flag, so both notifications are
                // raised together.
                this.OnPropertyChanged("PnrControlVisible");
                this.OnPropertyChanged("PnrSectionLineVisible");
            }
        }

        /// <summary>
        /// Gets or sets the PnrControl span
        /// </summary>
        public Span PnrSpanControl
        {
            get
            {
                return this.pnrSpanControl;
            }

            set
            {
                this.pnrSpanControl = value;
                this.OnPropertyChanged("PnrSpanControl");
            }
        }

        /// <summary>
        /// Gets or sets the position
        /// </summary>
        public int Position { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the button is a custom button
        /// </summary>
        public bool IsCustomButtom { get; set; }
    }
}
