using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Fenvato.MvvmHelper.ViewModels;

namespace Fenvato.Smartpoint.Plugins.AutoBenchmarking.Helper
{
    /// <summary>
    /// Base of the option, fare, segment and reason code view models: keeps the values of the
    /// properties read and written through <see cref="Get{T}"/> and <see cref="Set{T}"/>, and the
    /// rules <see cref="AddValidationRules"/> adds, which <see cref="Validate"/> checks.
    /// </summary>
    public abstract class ValidationViewModelBase : ViewModelBase
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly List<Tuple<string, Func<bool>, string>> rules = new List<Tuple<string, Func<bool>, string>>();

        /// <summary>Adds the rules of the view model; the base adds none.</summary>
        protected virtual void AddValidationRules(object arg)
        {
        }

        /// <summary>The value last set for the property; its default while none was set.</summary>
        protected T Get<T>(Expression<Func<T>> property)
        {
            object value;
            return values.TryGetValue(NameOf(property), out value) ? (T)value : default(T);
        }

        /// <summary>Keeps the value of the property and tells the view it changed.</summary>
        protected void Set<T>(Expression<Func<T>> property, T value)
        {
            var name = NameOf(property);
            values[name] = value;
            OnPropertyChanged(name);
        }

        /// <summary>Adds a rule on the property: <paramref name="isValid"/> must hold, else <paramref name="message"/> is the error.</summary>
        protected void AddRule<T>(Expression<Func<T>> property, Func<bool> isValid, string message)
        {
            rules.Add(Tuple.Create(NameOf(property), isValid, message));
        }

        /// <summary>
        /// Checks every rule and lists the message of each one that fails (a rule whose value
        /// cannot be read yet fails); true when none fails.
        /// </summary>
        public bool Validate()
        {
            ClearNotifications();
            foreach (var rule in rules.Where(r => !Holds(r.Item2)))
            {
                AddErrorMessage(rule.Item3, rule.Item1);
            }

            return !ErrorMessages.Any();
        }

        private static bool Holds(Func<bool> rule)
        {
            try
            {
                return rule();
            }
            catch (NullReferenceException)
            {
                return false;
            }
        }

        private static string NameOf<T>(Expression<Func<T>> property)
        {
            return ((MemberExpression)property.Body).Member.Name;
        }
    }
}
