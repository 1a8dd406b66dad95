using System.Windows;
using System.Windows.Controls;

namespace Fenvato.Smartpoint.Controls
{
    /// <summary>
    /// Grid column that can be hidden by coercing its width to 0. The requested width is kept and
    /// comes back when Visible is true again.
    /// </summary>
    public class SmartColumnDefinition : ColumnDefinition
    {
        /// <summary>
        /// Identifies the Visible Dependency Property
        /// </summary>
        public static DependencyProperty VisibleProperty;
        
        /// <summary>
        /// Static constructor for a <see cref="SmartColumnDefinition"/>
        /// Registers all dependency properties and callbacks
        /// </summary>
        static SmartColumnDefinition()
        {
            // Register the visible dependency property
            SmartColumnDefinition.VisibleProperty =
                DependencyProperty.Register("Visible",
                typeof(bool), typeof(SmartColumnDefinition),
                new PropertyMetadata(true, SmartColumnDefinition.OnVisibleChanged));

            // Force the width property to respect the visible value
            SmartColumnDefinition.WidthProperty.OverrideMetadata(typeof(SmartColumnDefinition),
                new FrameworkPropertyMetadata(new GridLength(1.0, GridUnitType.Star)
                    , null
                    , SmartColumnDefinition.CoerceWidth));
        }

        #region Public Properties
        /// <summary>
        /// Gets or sets whether the column is visible
        /// </summary>
        public bool Visible
        {
            get { return (bool)GetValue(SmartColumnDefinition.VisibleProperty); }
            set { SetValue(SmartColumnDefinition.VisibleProperty, value); }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Gets the value of the <see cref="VisibleProperty"/>
        /// </summary>
        /// <param name="obj">The specified depedency object</param>
        /// <returns>Returns the visibility</returns>
        public static bool GetVisible(DependencyObject obj)
        {
            // A null object reads as not visible.
            return obj != null ? (bool)obj.GetValue(VisibleProperty) : false;
        }

        /// <summary>
        /// Sets the value of the <see cref="VisibleProperty"/>
        /// </summary>
        /// <param name="obj">The specified depedency object</param>
        /// <param name="nVisible"></param>
        public static void SetVisible(DependencyObject obj, bool nVisible)
        {
            if (obj != null)
                obj.SetValue(VisibleProperty, nVisible);
        }
        #endregion

        /// <summary>
        /// Coerces the width to zero when the column is not visible
        /// </summary>
        /// <param name="obj">The specified dependency object</param>
        /// <param name="nValue">Indicates the new value</param>
        /// <returns>Returns the new width</returns>
        private static object CoerceWidth(DependencyObject obj, object nValue)
        {
            // The cast assumes the metadata override is registered only for this type.
            SmartColumnDefinition spuc = (SmartColumnDefinition)obj;

            return spuc.Visible ? nValue : new GridLength(0);
        }

        /// <summary>
        /// Re-evaluates the width property when the visible property changes
        /// </summary>
        /// <param name="obj">Indicates the dependency object</param>
        /// <param name="e">Indicates the arguments passed</param>
        private static void OnVisibleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // Width is re-coerced on every Visible change; without this, toggling Visible would
            // not resize the column.
            obj.CoerceValue(SmartColumnDefinition.WidthProperty);
        }
    }
}
