/*
 * Code-behind for the PKeys editor form, whose CaretAwareBox is the assignment text box. The
 * constructor attaches the box's own paste handler. FormatCommand forwards text to the box's
 * formatting and matches the Action<string> signature that FormatCommandDelegate expects.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.PKeys.ViewModels;
using Fenvato.Smartpoint.Properties;
using Fenvato.Smartpoint.Plugins.PKeys.Properties;
using Fenvato.Smartpoint.Plugins.PKeys.Helper;

namespace Fenvato.Smartpoint.Plugins.PKeys.Views
{
    public partial class PKeysEditorView : Fenvato.MvvmHelper.ValidationUserControl
    {
        public PKeysEditorView()
        {
            InitializeComponent();

            //enable CaretAwareBox copy-n-paste
            DataObject.AddPastingHandler(CaretAwareBox, CaretAwareBox.TextBoxPasting);
        }

        public void FormatCommand(string command)
        {
            CaretAwareBox.FormatCommand(command);
        }
    }
}
