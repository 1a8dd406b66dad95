/*
 * Code-behind for one PNR section line. While the pointer is over a qualifying paragraph, the line
 * shows a coloured border and a button section, and it hides them again on leave or close.
 * Hovering records the section model's CommandButtonId, which the close handler later passes to
 * the current PNR view model's CloseButtonClick. Both leave and close drop a trailing LineBreak
 * from the section's span, and close then executes the GoToCurrentTE command.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Fenvato.Smartpoint.Controls.Pnr;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.Controls
{
    public partial class PnrSectionLine
    {
        private string buttonName;
        private const double defaultLeftPropertyButtonSection = -17;
        public PnrSectionLine()
        {
            InitializeComponent();
            pnrParagraph.BorderBrush = new SolidColorBrush(Colors.Transparent);
            buttonSection.Visibility = Visibility.Hidden;
        }

        protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
        {
            var reader = Parent as FlowDocumentReader;
            // Inside a FlowDocumentReader in any mode other than Scroll, the wheel event is marked
            // handled. In Scroll mode, or when the parent is not a reader, the event is left
            // alone.
            if (reader != null && reader.ViewingMode != FlowDocumentReaderViewingMode.Scroll && e != null)
            {
                e.Handled = true;
            }
        }
        protected void ParagraphMouseEnter(object sender, MouseEventArgs e)
        {
            var currentSectionModel = SpanSection.DataContext as PnrSectionModel;
            if (currentSectionModel == null)
            {
                return;
            }
            // No highlight or button appears when the model hides PNR controls or its button id is
            // "AN".
            if (!currentSectionModel.PnrControlVisible || currentSectionModel.CommandButtonId.Equals("AN"))
            {
                return;
            }
            pnrParagraph.BorderBrush = (SolidColorBrush)FindResource("PnrSectionForeground");
            if (buttonSection.Visibility == Visibility.Hidden)
            {
                buttonSection.Visibility = Visibility.Visible;
            }
            // Kept for CloseButtonClick. It holds the last qualifying hover value until the next
            // qualifying enter.
            buttonName = (SpanSection.DataContext as PnrSectionModel).CommandButtonId;
        }

        protected void CloseButtonClick(object sender, RoutedEventArgs e)
        {
            buttonSection.Visibility = Visibility.Hidden;
            // Unlike the enter handler, this reads the model from the control's own DataContext
            // with a hard cast, not from SpanSection.
            var pnrSectionModel = (PnrSectionModel)DataContext;
            pnrSectionModel.CurrentPnrVM.CloseButtonClick(buttonName);
            var currentSectionModel = (PnrSectionModel)DataContext;
            // Each call removes at most one trailing LineBreak.
            if (currentSectionModel.PnrSpanControl.Inlines.LastInline is LineBreak)
            {
                currentSectionModel.PnrSpanControl.Inlines.Remove(currentSectionModel.PnrSpanControl.Inlines.LastInline);
            }

            SmartpointCommands.GoToCurrentTE.Execute(null, null);
        }

        protected void ParagraphMouseLeave(object sender, MouseEventArgs e)
        {
            pnrParagraph.BorderBrush = new SolidColorBrush(Colors.Transparent);
            // Cleanup runs only when the button section was showing, so leaving a section that
            // never qualified leaves the span untouched.
            if (buttonSection.Visibility == Visibility.Visible)
            {
                buttonSection.Visibility = Visibility.Hidden;

                var currentSectionModel = (PnrSectionModel)DataContext;
                if (currentSectionModel.PnrSpanControl.Inlines.LastInline is LineBreak)
                {
                    currentSectionModel.PnrSpanControl.Inlines.Remove(currentSectionModel.PnrSpanControl.Inlines.LastInline);
                }
            }
        }
    }
}
