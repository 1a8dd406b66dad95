/*
 * Captures the background brush, foreground brush and opacity of a WPF element so they can be
 * written back later. It can also hold a fixed set of these values built directly from brushes.
 * Snapshots of a Control or TextBlock keep both brushes; a Panel snapshot keeps no foreground.
 */
using System.Windows.Controls;
using System.Windows.Media;

namespace Fenvato.GallaDor.Business.Managers
{
    internal sealed class ColorScheme
    {
        private readonly Brush background;
        private readonly Brush foreground;
        private readonly double opacity;

        private ColorScheme(Brush background, Brush foreground, double opacity)
        {
            this.background = background;
            this.foreground = foreground;
            this.opacity = opacity;
        }

        public static ColorScheme From(Control control)
        {
            return new ColorScheme(control.Background, control.Foreground, control.Opacity);
        }

        public static ColorScheme From(TextBlock control)
        {
            return new ColorScheme(control.Background, control.Foreground, control.Opacity);
        }

        public static ColorScheme From(Panel control)
        {
            return new ColorScheme(control.Background, null, control.Opacity);
        }

        public static ColorScheme From(Brush background, Brush foreground, double opacity)
        {
            return new ColorScheme(background, foreground, opacity);
        }

        /// <summary>
        /// Null brushes are skipped, so a scheme without a background changes only the foreground
        /// and the opacity. Opacity is always written.
        /// </summary>
        public void ApplyTo(Control control)
        {
            if (control == null) return;
            if (foreground != null) control.Foreground = foreground;

            if (background != null) control.Background = background;
            control.Opacity = opacity;
        }

        public void ApplyTo(TextBlock control)
        {
            if (control == null) return;
            if (foreground != null) control.Foreground = foreground;
            if (background != null) control.Background = background;
            control.Opacity = opacity;
        }

        /// <summary>
        /// Unlike the other overloads, this one assigns the background even when it is null, which
        /// clears the panel's brush. The foreground is not touched.
        /// </summary>
        public void ApplyTo(Panel control)
        {
            if (control == null) return;
            control.Background = background;
            control.Opacity = opacity;
        }
    }
}
