using System.Windows;

namespace Fenvato.Smartpoint.Plugins.MenuItemInjector.Views
{
    /// <summary>
    /// Lógica de interacción para DocumentOptionView.xaml
    /// </summary>
    public partial class DocumentOptionView
    {
        /// <summary>
        /// Shared view for both the air and hotel link view models, chosen through their View
        /// attributes.
        /// </summary>
        public DocumentOptionView()
        {
            InitializeComponent();
        }
    }
}
