using System.Windows;
using Fenvato.MvvmHelper;
using Fenvato.Smartpoint.Plugins.Smartpanel.Properties;
using Fenvato.Smartpoint.Plugins.Smartpanel.ViewModels;
using Fenvato.GallaDor.Container;
using Fenvato.GallaDor.Models.Interfaces;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Views
{
    /// <summary>
    /// Interaction logic for SmartpanelControl.xaml
    /// </summary>
    public partial class SmartpanelControl : ValidationUserControl
    {
        /// <summary>
        /// Builds the panel's controls from its XAML; the class derives from ValidationUserControl,
        /// and this constructor adds nothing else.
        /// </summary>
        public SmartpanelControl()
        {
            InitializeComponent();

            // The tabs' views take their height from the room the panel leaves them (ControlHeight).
            this.TabControl.SizeChanged += (sender, e) => ((SmartpanelControlViewModel)this.DataContext).ControlHeight = e.NewSize.Height;
        }
    }
}
