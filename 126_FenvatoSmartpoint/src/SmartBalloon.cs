using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Fenvato.Smartpoint
{
    /// <summary>
    /// A balloon the plug-ins pop up beside a control (their <see cref="Popup.PlacementTarget"/>):
    /// a bordered box showing <see cref="Content"/> on <see cref="Background"/>.
    /// </summary>
    public class SmartBalloon : Popup
    {
        private readonly Border border;
        private readonly ContentControl content = new ContentControl();

        public SmartBalloon()
        {
            this.border = new Border
            {
                Child = this.content,
                Background = SystemColors.InfoBrush,
                BorderBrush = Brushes.Gray,
                BorderThickness = new Thickness(1),
                CornerRadius = new CornerRadius(3),
                Padding = new Thickness(4)
            };
            this.Child = this.border;
            this.AllowsTransparency = true;
            this.Placement = PlacementMode.Bottom;
        }

        /// <summary>
        /// Gets or sets what the balloon shows.
        /// </summary>
        public object Content
        {
            get { return this.content.Content; }
            set { this.content.Content = value; }
        }

        /// <summary>
        /// Gets or sets the brush behind the balloon's content.
        /// </summary>
        public Brush Background
        {
            get { return this.border.Background; }
            set { this.border.Background = value; }
        }
    }
}
