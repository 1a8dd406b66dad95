using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using Fenvato.MvvmHelper;
using Fenvato.Smartpoint.Controls.Pnr.ViewModels;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.Controls
{
    /// <summary>
    /// The buttons of the PNR viewer's custom toolbar. Each acts on the PNR viewer of the current
    /// terminal.
    /// </summary>
    internal static class PnrCustomToolbarActions
    {
        private static readonly PnrToolbarVM Toolbar = new PnrToolbarVM();

        internal static PnrViewerControl CurrentViewer
        {
            get
            {
                TEControl terminal = UIHelper.Instance.CurrentTEControl;
                return terminal != null && terminal.SmartpointUserControl != null ? terminal.SmartpointUserControl.PnrViewerControl : null;
            }
        }

        internal static ICommand Refresh
        {
            get { return Toolbar.RefreshPNR; }
        }

        internal static ICommand ShowOptions
        {
            get { return new RelayCommand(x => Toolbar.SmartDialogPanelVisibility = Toolbar.SmartDialogPanelVisibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible); }
        }

        internal static ICommand ShowDialogs
        {
            get { return Toolbar.MenuItemBookingCommand; }
        }
    }

    /// <summary>The place of the PNR viewer's advertisement; it shows what the ads service gives.</summary>
    public class PnrCustomToolbarAdSlotButton : SmartPnrCustomToolbarButton
    {
        public PnrCustomToolbarAdSlotButton()
        {
            this.Name = "PnrCustomToolbarAdSlotButton";
        }
    }

    /// <summary>Searches the text of the PNR viewer.</summary>
    public class PnrCustomToolbarFindInPnr : SmartPnrCustomToolbarButton
    {
        public PnrCustomToolbarFindInPnr()
        {
            this.Name = "PnrCustomToolbarFindInPnr";
            this.Content = "Find";
            this.ToolTip = "Find in PNR";
            this.Command = ApplicationCommands.Find;
        }
    }

    /// <summary>Opens the booking dialogs of the PNR.</summary>
    public class PnrCustomToolbarDialogs : SmartPnrCustomToolbarButton
    {
        public PnrCustomToolbarDialogs()
        {
            this.Name = "PnrCustomToolbarDialogs";
            this.Content = "Dialogs";
            this.ToolTip = "PNR dialogs";
            this.Command = PnrCustomToolbarActions.ShowDialogs;
        }
    }

    /// <summary>Shows or hides the PNR display options.</summary>
    public class PnrCustomToolbarOptions : SmartPnrCustomToolbarButton
    {
        public PnrCustomToolbarOptions()
        {
            this.Name = "PnrCustomToolbarOptions";
            this.Content = "Options";
            this.ToolTip = "PNR display options";
            this.Command = PnrCustomToolbarActions.ShowOptions;
        }
    }

    /// <summary>Reads the PNR from the host again.</summary>
    public class PnrCustomToolbarRefresh : SmartPnrCustomToolbarButton
    {
        public PnrCustomToolbarRefresh()
        {
            this.Name = "PnrCustomToolbarRefresh";
            this.Content = "Refresh";
            this.ToolTip = "Refresh PNR";
            this.Command = PnrCustomToolbarActions.Refresh;
        }
    }

    /// <summary>Makes the text of the PNR viewer larger, back to its normal size after the largest.</summary>
    public class PnrCustomToolbarFontFlowDocument : SmartPnrCustomToolbarButton
    {
        public PnrCustomToolbarFontFlowDocument()
        {
            this.Name = "PnrCustomToolbarFontFlowDocument";
            this.Content = "A+";
            this.ToolTip = "PNR font size";
            this.Command = new RelayCommand(x =>
            {
                PnrViewerControl viewer = PnrCustomToolbarActions.CurrentViewer;
                if (viewer != null)
                {
                    viewer.FontSize = viewer.FontSize >= 20 ? 12 : viewer.FontSize + 2;
                }
            });
        }
    }

    /// <summary>Copies the text of the PNR viewer to the clipboard.</summary>
    public class PnrCustomToolbarShareButton : SmartPnrCustomToolbarButton
    {
        public PnrCustomToolbarShareButton()
        {
            this.Name = "PnrCustomToolbarShareButton";
            this.Content = "Share";
            this.ToolTip = "Copy the PNR";
            this.Command = new RelayCommand(x =>
            {
                PnrViewerControl viewer = PnrCustomToolbarActions.CurrentViewer;
                if (viewer != null && viewer.PnrDocument != null)
                {
                    var range = new TextRange(viewer.PnrDocument.ContentStart, viewer.PnrDocument.ContentEnd);
                    Clipboard.SetText(range.Text);
                }
            });
        }
    }

    /// <summary>Shows the terminal again beside the PNR viewer after they were swapped.</summary>
    public class RestoreWindowAfterSwapButton : SmartPnrContextualToolbarButton
    {
        public RestoreWindowAfterSwapButton()
        {
            this.Content = "Restore";
            this.ToolTip = "Show the terminal and the PNR";
        }
    }

    /// <summary>The "more results" link of a paged terminal list.</summary>
    public class SmartRunMoreResultsLink : SmartRunHyperlinkBase
    {
    }

    /// <summary>The "back" link of a terminal screen.</summary>
    public class SmartRunBackLink : SmartRunHyperlinkBase
    {
    }
}

namespace Fenvato.Smartpoint.Controls.Pnr.Views
{
    /// <summary>The Viewpoint link of a PNR segment (older form; see SmartRunViewpointLink).</summary>
    public class SmartViewpointLink : Hyperlink
    {
    }

    /// <summary>The Viewpoint link of a PNR segment; SmartViewpointLinkVM attaches its handlers.</summary>
    public class SmartRunViewpointLink : SmartRunHyperlinkBase
    {
    }
}
