// Stand-in for Caliburn.Micro.PropertyChangedBase (Caliburn.Micro 3), which no registry here
// serves.
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace Caliburn.Micro
{
    /// <summary>Raises PropertyChanged, on the UI thread, for the property names it is given.</summary>
    public class PropertyChangedBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void NotifyOfPropertyChange([CallerMemberName] string propertyName = null)
        {
            if (PropertyChanged == null)
            {
                return;
            }

            Execute.OnUIThread(() => OnPropertyChanged(new PropertyChangedEventArgs(propertyName)));
        }

        /// <summary>Raises PropertyChanged for the property named by the expression (() => Property).</summary>
        public void NotifyOfPropertyChange<TProperty>(Expression<Func<TProperty>> property)
        {
            NotifyOfPropertyChange(GetMemberName(property.Body));
        }

        private void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        private static string GetMemberName(Expression expression)
        {
            if (expression is UnaryExpression unary)
            {
                expression = unary.Operand;
            }

            if (expression is MemberExpression member)
            {
                return member.Member.Name;
            }

            throw new ArgumentException("The expression must name a property, as in () => Property.", nameof(expression));
        }
    }
}
