namespace Fenvato.Smartpoint.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using Fenvato.Smartpoint;

    /// <summary>
    /// SmartMenuItem
    /// </summary>
    public class SmartMenuItem : MenuItem, ICloneable
    {
        /// <summary>
        /// Identifies the Keyword dependency property.
        /// </summary>
        public static readonly DependencyProperty KeywordProperty = DependencyProperty.Register(
             "Keyword",
             typeof(string),
             typeof(SmartMenuItem),
             new PropertyMetadata(default(string)));

        /// <summary>
        /// Gets or sets the keyword associated to this instance.
        /// </summary>
        /// <value>The keyword.</value>
        public string Keyword
        {
            get
            {
                return (string)this.GetValue(KeywordProperty);
            }

            set
            {
                this.SetValue(KeywordProperty, value);
            }
        }

        #region Method(s) from ICloneable
        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public object Clone()
        {
            // A new element receiving the locally set, writable dependency property values of this instance.
            var clone = new SmartMenuItem();
            var enumerator = this.GetLocalValueEnumerator();
            while (enumerator.MoveNext())
            {
                var entry = enumerator.Current;
                if (entry.Property.ReadOnly)
                {
                    continue;
                }

                var expression = entry.Value as BindingExpressionBase;
                if (expression != null)
                {
                    BindingOperations.SetBinding(clone, entry.Property, expression.ParentBindingBase);
                }
                else
                {
                    clone.SetValue(entry.Property, entry.Value);
                }
            }

            return clone;
        }
        #endregion Method(s) from ICloneable
    }
}
