using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Fenvato.Smartpoint.Controls;

namespace Fenvato.Smartpoint
{
    /// <summary>
    /// Helpers on the program's elements: finding children and parents in the element trees,
    /// pictures of elements, and small conversions.
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// The terminals inside <paramref name="element"/>.
        /// </summary>
        public static IEnumerable<TEControl> GetTEControls(this DependencyObject element)
        {
            return element.FindChildren<TEControl>();
        }

        /// <summary>
        /// The terminals inside the terminal window <paramref name="window"/>.
        /// </summary>
        public static IEnumerable<TEControl> GetTEControls(this Common.ISmartTerminalWindow window)
        {
            return window is DependencyObject element ? element.FindChildren<TEControl>() : Enumerable.Empty<TEControl>();
        }

        /// <summary>
        /// The elements of type <typeparamref name="T"/> inside <paramref name="element"/> (its
        /// visual and logical descendants).
        /// </summary>
        public static IEnumerable<T> FindChildren<T>(this DependencyObject element) where T : DependencyObject
        {
            var seen = new HashSet<DependencyObject>();
            var pending = new Stack<DependencyObject>();
            pending.Push(element);
            while (pending.Count > 0)
            {
                DependencyObject current = pending.Pop();
                foreach (DependencyObject child in Children(current))
                {
                    if (seen.Add(child))
                    {
                        if (child is T)
                        {
                            yield return (T)child;
                        }

                        pending.Push(child);
                    }
                }
            }
        }

        /// <summary>
        /// Every element inside <paramref name="element"/> (its visual and logical descendants).
        /// </summary>
        public static IEnumerable<DependencyObject> Descendants(this DependencyObject element)
        {
            return element.FindChildren<DependencyObject>();
        }

        /// <summary>
        /// The elements of type <typeparamref name="T"/> inside <paramref name="element"/>.
        /// </summary>
        public static IEnumerable<T> Descendants<T>(this DependencyObject element) where T : DependencyObject
        {
            return element.FindChildren<T>();
        }

        /// <summary>
        /// The logical children of type <typeparamref name="T"/> of <paramref name="element"/>;
        /// all its descendants when <paramref name="recursive"/>.
        /// </summary>
        public static IEnumerable<T> GetChildren<T>(this DependencyObject element, bool recursive) where T : DependencyObject
        {
            foreach (DependencyObject child in LogicalTreeHelper.GetChildren(element).OfType<DependencyObject>())
            {
                if (child is T)
                {
                    yield return (T)child;
                }

                if (recursive)
                {
                    foreach (T descendant in child.GetChildren<T>(true))
                    {
                        yield return descendant;
                    }
                }
            }
        }

        /// <summary>
        /// The logical children of <paramref name="element"/>.
        /// </summary>
        public static IEnumerable<object> GetChildObjects(this DependencyObject element)
        {
            return LogicalTreeHelper.GetChildren(element).Cast<object>().ToList();
        }

        /// <summary>
        /// The Smartpoint window <paramref name="element"/> is in; null when it is in none.
        /// </summary>
        public static SmartpointWindow GetParentWindow(this DependencyObject element)
        {
            return element == null ? null : Window.GetWindow(element) as SmartpointWindow;
        }

        /// <summary>
        /// Lets the dispatcher render <paramref name="element"/> now.
        /// </summary>
        public static void Refresh(this UIElement element)
        {
            element.Dispatcher.Invoke(DispatcherPriority.Render, new Action(() => { }));
        }

        /// <summary>
        /// A picture of <paramref name="element"/> at <paramref name="scale"/>.
        /// </summary>
        public static BitmapSource ToBitmapSource(this FrameworkElement element, double scale)
        {
            return element.ToBitmapSource(scale, false);
        }

        /// <summary>
        /// A picture of <paramref name="element"/> at <paramref name="scale"/>, on a white
        /// background when <paramref name="whiteBackground"/> is set (for elements that have none).
        /// </summary>
        public static BitmapSource ToBitmapSource(this FrameworkElement element, double scale, bool whiteBackground)
        {
            int width = Math.Max(1, (int)(element.ActualWidth * scale));
            int height = Math.Max(1, (int)(element.ActualHeight * scale));
            var bitmap = new RenderTargetBitmap(width, height, 96 * scale, 96 * scale, PixelFormats.Pbgra32);
            var visual = new DrawingVisual();
            using (DrawingContext context = visual.RenderOpen())
            {
                var area = new Rect(0, 0, element.ActualWidth, element.ActualHeight);
                if (whiteBackground)
                {
                    context.DrawRectangle(Brushes.White, null, area);
                }

                context.DrawRectangle(new VisualBrush(element), null, area);
            }

            bitmap.Render(visual);
            bitmap.Freeze();
            return bitmap;
        }

        /// <summary>
        /// Whether <paramref name="text"/> holds <paramref name="value"/>, compared as
        /// <paramref name="comparison"/> says.
        /// </summary>
        public static bool Contains(this string text, string value, StringComparison comparison)
        {
            return text.IndexOf(value, comparison) >= 0;
        }

        /// <summary>
        /// The parts of <paramref name="text"/> between the <paramref name="separators"/>.
        /// </summary>
        public static string[] Split(this string text, string[] separators)
        {
            return text.Split(separators, StringSplitOptions.None);
        }

        /// <summary>
        /// A picture of <paramref name="element"/> at <paramref name="scale"/>.
        /// </summary>
        public static BitmapSource toBitmapSource(this FrameworkElement element, double scale)
        {
            return element.ToBitmapSource(scale);
        }

        /// <summary>
        /// The lines joined with line breaks.
        /// </summary>
        public static string ToStringWithLineBreaks(this IEnumerable<string> lines)
        {
            return string.Join(Environment.NewLine, lines);
        }

        /// <summary>
        /// Creates the folder (and its parents) when it does not exist.
        /// </summary>
        public static void CreateDirectory(this DirectoryInfo directory)
        {
            Directory.CreateDirectory(directory.FullName);
            directory.Refresh();
        }

        private static IEnumerable<DependencyObject> Children(DependencyObject element)
        {
            if (element is Visual || element is System.Windows.Media.Media3D.Visual3D)
            {
                int count = VisualTreeHelper.GetChildrenCount(element);
                for (int i = 0; i < count; i++)
                {
                    yield return VisualTreeHelper.GetChild(element, i);
                }
            }

            foreach (DependencyObject child in LogicalTreeHelper.GetChildren(element).OfType<DependencyObject>())
            {
                yield return child;
            }
        }
    }
}
