// Stand-in for Telerik UI for WPF: RadProgressBar and the theme settings (StyleManager, Windows8Theme).
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    /// <summary>A progress bar; the WPF ProgressBar does the work.</summary>
    public class RadProgressBar : ProgressBar
    {
    }

    /// <summary>A look for the controls. The stand-in controls keep their plain WPF look under any theme.</summary>
    public abstract class Theme
    {
    }

    /// <summary>The Windows 8 look.</summary>
    public class Windows8Theme : Theme
    {
    }

    /// <summary>Holds the theme set on an element.</summary>
    public static class StyleManager
    {
        public static readonly DependencyProperty ThemeProperty =
            DependencyProperty.RegisterAttached("Theme", typeof(Theme), typeof(StyleManager), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public static Theme GetTheme(DependencyObject element)
        {
            return (Theme)element.GetValue(ThemeProperty);
        }

        public static void SetTheme(DependencyObject element, Theme value)
        {
            element.SetValue(ThemeProperty, value);
        }
    }
}
