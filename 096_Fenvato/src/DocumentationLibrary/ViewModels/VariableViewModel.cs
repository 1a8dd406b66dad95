namespace Fenvato.DocumentationLibrary.ViewModels
{
    using Fenvato.MvvmHelper.ViewModels;

    /// <summary>
    /// A documentation entry with a variable the agent fills in (an entry ending in "=DESC%"),
    /// with the value the agent typed.
    /// </summary>
    public class VariableViewModel : ViewModelBase
    {
        private string value;

        public VariableViewModel(string entry)
        {
            Entry = entry;
        }

        /// <summary>
        /// Gets the documentation entry.
        /// </summary>
        public string Entry { get; private set; }

        /// <summary>
        /// Gets or sets the value the agent typed for the variable.
        /// </summary>
        public string Value
        {
            get { return value; }
            set
            {
                this.value = value;
                OnPropertyChanged("Value");
            }
        }
    }
}
