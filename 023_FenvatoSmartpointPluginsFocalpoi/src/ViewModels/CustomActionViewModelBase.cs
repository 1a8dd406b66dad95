using Fenvato.MvvmHelper.ViewModels;

namespace Fenvato.Smartpoint.Plugins.FocalpointShopping.ViewModels
{
    /// <summary>
    /// A link that an extension adds to the action toolbar of one shopping option; its view is
    /// named by the derived class's View attribute.
    /// </summary>
    public abstract class CustomActionViewModelBase : SimpleViewModelBase
    {
        private string linkText;

        /// <summary>
        /// Gets or sets the text of the link.
        /// </summary>
        public string LinkText
        {
            get
            {
                return this.linkText;
            }

            set
            {
                this.linkText = value;
                this.OnPropertyChanged("LinkText");
            }
        }
    }
}
