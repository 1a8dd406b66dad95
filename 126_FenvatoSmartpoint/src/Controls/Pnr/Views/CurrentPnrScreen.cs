using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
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
    /// postscript) whose flags show it and that holds something (a shopping cart button stands in its
    /// row of section buttons) and, after the buttons, a PnrSectionLine for each section of
    /// its section buttons. The document follows the view model when it replaces a part, a flag
    /// or the sections.
    /// </summary>
    public class CurrentPnrScreen : FlowDocument
    {
        private static readonly string[] Parts =
        {
            "HeaderParagraph", "RecordLocation", "SpanAgency", "TopParagraph", "TopCartParagraph",
            "SpanPassengersLines", "SpanSegmentsLines", "MiddleParagraph", "MiddleCartParagraph",
            "SpanNotepadRemarks", "NotepadsParagraph", "SpanGlobalBooking", "SpanPostScript"
        };

        /// <summary>
        /// The view model's flags that show a part: a part is left out while one of them is false
        /// (one row of section buttons, top or middle, with its shopping cart button; no header
        /// without a record locator, no segments, no postscript when the booking has none).
        /// </summary>
        private static readonly Dictionary<string, string[]> Flags = new Dictionary<string, string[]>
        {
            { "HeaderParagraph", new[] { "HeaderParagraphVisible" } },
            { "RecordLocation", new[] { "HeaderParagraphVisible" } },
            { "SpanAgency", new[] { "HeaderParagraphVisible", "SpanAgencyVisible" } },
            { "TopParagraph", new[] { "TopParagraphVisible" } },
            { "TopCartParagraph", new[] { "TopParagraphVisible" } },
            { "SpanSegmentsLines", new[] { "SegmentsParagraphVisible" } },
            { "MiddleParagraph", new[] { "MiddleParagraphVisible" } },
            { "MiddleCartParagraph", new[] { "MiddleParagraphVisible" } },
            { "SpanGlobalBooking", new[] { "HeaderParagraphVisible", "SpanGlobalBookingVisible" } },
            { "SpanPostScript", new[] { "PostScriptParagraphVisible" } }
        };

        /// <summary>
        /// The view model's texts that a part's paragraph shows around its span (null stands for the
        /// span): the record locator line, the owning agency, the global booking's host.
        /// </summary>
        private static readonly Dictionary<string, string[]> Texts = new Dictionary<string, string[]>
        {
            { "RecordLocation", new[] { "RecordLocationBoundText", "AgentCreatedByBoundText", null, "BookingLocationBoundText", "CreatorSignInboundText", "DutyCodeBoundText", "IataNumberBoundText", "CreationDateBoundText", "FileAddressBoundText", "RlocBoundText" } },
            { "SpanAgency", new[] { "AgencyPccBoundText", "AgencyNameBoundText", "OriginalLocationBoundText", null } },
            { "SpanGlobalBooking", new[] { "GlobalHostBoundText", null } }
        };

        private CurrentPnrScreenVM viewModel;

        private INotifyCollectionChanged sections;

        private bool buildPending;

        private readonly List<Block> ownBlocks = new List<Block>();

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
            else if (e.PropertyName == "ListButtonsControls" || Flags.Values.Any(flags => flags.Contains(e.PropertyName)))
            {
                this.SectionsChanged(sender, null);
            }
        }

        /// <summary>
        /// The view model adds its sections one by one and sets its flags while it loads a booking:
        /// the document is built once after them, outside the collection's change.
        /// </summary>
        private void SectionsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!this.buildPending)
            {
                this.buildPending = true;
                this.Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    this.buildPending = false;
                    this.Build();
                }));
            }
        }

        private void Build()
        {
            // Only the blocks built here are replaced: a document shown in a terminal also holds the
            // terminal's start-of-message paragraphs, which stay, and the new blocks take the old
            // ones' place. Each span can have one parent only, so the old paragraphs and section
            // lines are emptied first (a section line let go of its model no longer takes its span).
            Block next = this.ownBlocks.Count > 0 ? this.ownBlocks[this.ownBlocks.Count - 1].NextBlock : null;
            foreach (Block block in this.ownBlocks)
            {
                var paragraph = block as Paragraph;
                if (paragraph != null)
                {
                    paragraph.Inlines.Clear();
                }

                var sectionLine = block as PnrSectionLine;
                if (sectionLine != null)
                {
                    sectionLine.buttonSection.Visibility = Visibility.Hidden;
                    sectionLine.DataContext = null;
                    BindingOperations.ClearBinding(sectionLine.SpanSection, SpanControl.SpanProperty);
                    sectionLine.SpanSection.Inlines.Clear();
                }

                if (block.Parent == this)
                {
                    this.Blocks.Remove(block);
                }
            }

            this.ownBlocks.Clear();
            if (this.sections != null)
            {
                this.sections.CollectionChanged -= this.SectionsChanged;
                this.sections = null;
            }

            if (this.viewModel == null)
            {
                return;
            }

            foreach (string part in Parts)
            {
                var span = typeof(CurrentPnrScreenVM).GetProperty(part).GetValue(this.viewModel, null) as Span;
                string[] flags;
                if (span != null && (span.Inlines.Count > 0 || Texts.ContainsKey(part)) && (!Flags.TryGetValue(part, out flags)
                    || flags.All(flag => (bool)typeof(CurrentPnrScreenVM).GetProperty(flag).GetValue(this.viewModel, null))))
                {
                    var parent = span.Parent as Paragraph;
                    if (parent != null)
                    {
                        parent.Inlines.Remove(span);
                    }

                    var buttonsRow = part.EndsWith("CartParagraph") ? this.ownBlocks.LastOrDefault() as Paragraph : null;
                    if (buttonsRow != null)
                    {
                        buttonsRow.Inlines.Add(span);
                    }
                    else
                    {
                        this.Add(this.Paragraph(part, span), next);
                    }
                }

                if (part == "MiddleCartParagraph" && this.viewModel.ListButtonsControls != null)
                {
                    foreach (PnrSectionModel section in this.viewModel.ListButtonsControls)
                    {
                        this.Add(new PnrSectionLine { DataContext = section }, next);
                    }

                    this.sections = this.viewModel.ListButtonsControls;
                    this.sections.CollectionChanged += this.SectionsChanged;
                }
            }
        }

        private Paragraph Paragraph(string part, Span span)
        {
            string[] texts;
            if (!Texts.TryGetValue(part, out texts))
            {
                return new Paragraph(span);
            }

            var paragraph = new Paragraph();
            foreach (string text in texts)
            {
                if (text == null)
                {
                    paragraph.Inlines.Add(span);
                    continue;
                }

                var run = new Run();
                run.SetBinding(Run.TextProperty, new Binding(text)
                {
                    Source = this.viewModel,
                    Mode = BindingMode.OneWay,
                    TargetNullValue = string.Empty,
                    Converter = paragraph.Inlines.Count == 0 || text == "AgentCreatedByBoundText" ? null : SpaceBefore.Instance
                });
                paragraph.Inlines.Add(run);
            }

            return paragraph;
        }

        private void Add(Block block, Block next)
        {
            if (next != null && next.Parent == this)
            {
                this.Blocks.InsertBefore(next, block);
            }
            else
            {
                this.Blocks.Add(block);
            }

            this.ownBlocks.Add(block);
        }
    }

    /// <summary>
    /// A text that follows another in a header line: a space before it, nothing when it is empty.
    /// </summary>
    internal sealed class SpaceBefore : IValueConverter
    {
        internal static readonly SpaceBefore Instance = new SpaceBefore();

        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return string.IsNullOrEmpty(value as string) ? string.Empty : " " + value;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }

    /// <summary>
    /// The section buttons of the PNR viewer (CurrentPnrScreenVM.ListButtonsControls); a button
    /// opens or closes its section.
    /// </summary>
    public class PnrSectionButtons : InlineUIContainer
    {
        public PnrSectionButtons()
        {
            var buttonFactory = new FrameworkElementFactory(typeof(Button));
            buttonFactory.SetBinding(ContentControl.ContentProperty, new Binding("CommandButtonText"));
            buttonFactory.SetBinding(FrameworkElement.ToolTipProperty, new Binding("CommandButtonTooltip"));
            // An open section's button is red, a closed one's blue (the model's style).
            buttonFactory.SetBinding(FrameworkElement.StyleProperty, new Binding("PnrButtonStyle"));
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
