using System.Windows;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;

namespace Fenvato.Smartpoint.Controls.Pnr.Views
{
    /// <summary>
    /// Toolbar notice of the PCC the terminal currently works in (CurrentPccNotificationControlVM).
    /// </summary>
    public class CurrentPccNotificationControl : SmartCustomToolbarButton
    {
        public CurrentPccNotificationControl()
        {
            this.SetBinding(ContentProperty, new Binding("PccContent"));
            this.SetBinding(VisibilityProperty, new Binding("PccVisibility"));
        }
    }

    /// <summary>
    /// A discount card of the booking file (PNRCardDetailsCollectionVM): number, passenger and carrier.
    /// </summary>
    public class PNRCardDetailsCollection : Span
    {
        public PNRCardDetailsCollection()
        {
            this.Inlines.Add(Bound("BookingFileCardLine.Number"));
            this.Inlines.Add(new Run(" "));
            this.Inlines.Add(Bound("BookingFileCardLine.PassengerNumber"));
            this.Inlines.Add(new Run(" "));
            this.Inlines.Add(Bound("BookingFileCardLine.PassengerName"));
            this.Inlines.Add(new Run(" "));
            this.Inlines.Add(Bound("BookingFileCardLine.PassengerCode"));
            this.Inlines.Add(new Run(" "));
            this.Inlines.Add(Bound("BookingFileCardLine.Carrier"));
        }

        private static SmartRun Bound(string path)
        {
            var run = new SmartRun();
            BindingOperations.SetBinding(run, SmartRun.BoundTextProperty, new Binding(path) { Mode = BindingMode.OneWay });
            return run;
        }
    }
}

namespace Fenvato.Smartpoint.Controls
{
    /// <summary>
    /// A text of a PNR line shown as a link in the link style: clicking it runs
    /// <see cref="Command"/> with the text as parameter.
    /// </summary>
    public class SmartSpanHighlight : Span
    {
        private readonly Hyperlink link = new Hyperlink();
        private readonly Run run = new Run();

        public SmartSpanHighlight()
        {
            this.link.Inlines.Add(this.run);
            this.Inlines.Add(this.link);
            this.link.Click += (s, e) =>
            {
                if (this.Command != null && this.Command.CanExecute(this.Text))
                {
                    this.Command.Execute(this.Text);
                }
            };
        }

        public Style LinkStyle
        {
            get { return this.link.Style; }
            set { this.link.Style = value; }
        }

        public string Text
        {
            get { return this.run.Text; }
            set { this.run.Text = value; }
        }

        public ICommand Command { get; set; }
    }
}
