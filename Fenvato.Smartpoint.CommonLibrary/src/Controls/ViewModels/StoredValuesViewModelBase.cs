using System.Collections.Generic;
using Fenvato.MvvmHelper.ViewModels;

namespace Fenvato.Smartpoint.CommonLibrary.Controls.ViewModels
{
    /// <summary>
    /// Base of the form view models whose properties are kept by name; setting one tells the
    /// bound views.
    /// </summary>
    public abstract class StoredValuesViewModelBase : SimpleViewModelBase
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>The names of the properties set so far.</summary>
        protected IEnumerable<string> StoredNames
        {
            get { return this.values.Keys; }
        }

        protected T Get<T>(string name)
        {
            object value;
            return this.values.TryGetValue(name, out value) && value is T ? (T)value : default(T);
        }

        protected void Set(string name, object value)
        {
            this.values[name] = value;
            this.OnPropertyChanged(name);
        }
    }
}
