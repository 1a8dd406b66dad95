using System.Windows;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint
{
    /// <summary>
    /// A horizontal rule between the lines of a terminal screen: <see cref="LineWidth"/> wide, or as
    /// wide as the current terminal when <see cref="UseCurrentTEControlWidth"/> is set.
    /// </summary>
    public class SeparatorLine : InlineUIContainer
    {
        private readonly FrameworkElement line = new System.Windows.Controls.Border { Height = 1, Background = Brushes.Gray, Margin = new Thickness(0, 2, 0, 2) };

        private bool useCurrentTEControlWidth;

        public SeparatorLine()
        {
            this.Child = this.line;
            this.BaselineAlignment = BaselineAlignment.Center;
        }

        /// <summary>
        /// Gets or sets the width of the rule.
        /// </summary>
        public double LineWidth
        {
            get { return this.line.Width; }
            set { this.line.Width = value; }
        }

        /// <summary>
        /// Gets or sets whether the rule follows the width of the current terminal.
        /// </summary>
        public bool UseCurrentTEControlWidth
        {
            get
            {
                return this.useCurrentTEControlWidth;
            }

            set
            {
                this.useCurrentTEControlWidth = value;
                if (value && UIHelper.Instance.CurrentTEControl != null)
                {
                    this.line.SetBinding(FrameworkElement.WidthProperty, new Binding("ActualWidth") { Source = UIHelper.Instance.CurrentTEControl });
                }
                else
                {
                    BindingOperations.ClearBinding(this.line, FrameworkElement.WidthProperty);
                }
            }
        }
    }
}
