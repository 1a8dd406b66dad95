using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using Fenvato.Smartpoint.Controls.Pnr.ViewModels;

namespace Fenvato.Smartpoint.Controls.Pnr.Views
{
    /// <summary>
    /// The PNR viewer's document: one paragraph for each part its CurrentPnrScreenVM builds (header,
    /// record locator, agency, buttons, passengers, segments, notepads, global booking,
    /// postscript). The paragraphs follow the view model when it replaces a part.
    /// </summary>
    public class CurrentPnrScreen : FlowDocument
    {
        private static readonly string[] Parts =
        {
            "HeaderParagraph", "RecordLocation", "SpanAgency", "TopParagraph", "TopCartParagraph",
            "SpanPassengersLines", "SpanSegmentsLines", "MiddleParagraph", "MiddleCartParagraph",
            "SpanNotepadRemarks", "NotepadsParagraph", "SpanGlobalBooking", "SpanPostScript"
        };

        private CurrentPnrScreenVM viewModel;

        public CurrentPnrScreen()
        {
            this.DataContextChanged += (s, e) => this.Attach(e.NewValue as CurrentPnrScreenVM);
        }

        private void Attach(CurrentPnrScreenVM newViewModel)
        {
            if (this.viewModel != null)
            {
                this.viewModel.PropertyChanged -= this.ViewModelPropertyChanged;
            }

            this.viewModel = newViewModel;
            if (this.viewModel != null)
            {
                this.viewModel.PropertyChanged += this.ViewModelPropertyChanged;
            }

            this.Build();
        }

        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (System.Array.IndexOf(Parts, e.PropertyName) >= 0)
            {
                this.Build();
            }
        }

        private void Build()
        {
            // Each span can have one parent only, so the old paragraphs are emptied first.
            foreach (Block block in this.Blocks)
            {
                var paragraph = block as Paragraph;
                if (paragraph != null)
                {
                    paragraph.Inlines.Clear();
                }
            }

            this.Blocks.Clear();
            if (this.viewModel == null)
            {
                return;
            }

            foreach (string part in Parts)
            {
                var span = typeof(CurrentPnrScreenVM).GetProperty(part).GetValue(this.viewModel, null) as Span;
                if (span != null)
                {
                    var parent = span.Parent as Paragraph;
                    if (parent != null)
                    {
                        parent.Inlines.Remove(span);
                    }

                    this.Blocks.Add(new Paragraph(span));
                }
            }
        }
    }

    /// <summary>
    /// The section buttons of the PNR viewer (CurrentPnrScreenVM.ListButtonsControls); a button
    /// shows or hides its section.
    /// </summary>
    public class PnrSectionButtons : InlineUIContainer
    {
        public PnrSectionButtons()
        {
            var buttonFactory = new FrameworkElementFactory(typeof(Button));
            buttonFactory.SetBinding(ContentControl.ContentProperty, new Binding("CommandButtonText"));
            buttonFactory.SetBinding(FrameworkElement.ToolTipProperty, new Binding("CommandButtonTooltip"));
            buttonFactory.SetBinding(UIElement.VisibilityProperty, new Binding("PnrControlVisible") { Converter = new BooleanToVisibilityConverter() });
            buttonFactory.SetValue(FrameworkElement.MarginProperty, new Thickness(2));
            buttonFactory.AddHandler(Button.ClickEvent, new RoutedEventHandler(this.SectionButtonClick));

            var panelFactory = new FrameworkElementFactory(typeof(WrapPanel));
            var items = new ItemsControl
            {
                ItemTemplate = new DataTemplate { VisualTree = buttonFactory },
                ItemsPanel = new ItemsPanelTemplate(panelFactory)
            };
            items.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("ListButtonsControls"));
            this.Child = items;
        }

        private void SectionButtonClick(object sender, RoutedEventArgs e)
        {
            var screen = this.DataContext as CurrentPnrScreenVM;
            if (screen != null)
            {
                screen.CommonClickHandler(sender as FrameworkElement);
            }
        }
    }
}
