using System.Windows;
using System.Windows.Input;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpanel.Core.Interfaces;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.ViewModels
{
    /// <summary>
    /// The save-template dialog: the name the panel's current template is saved under. The file
    /// name stays null when the dialog is cancelled.
    /// </summary>
    public class SaveSettingsViewModel : ViewModelBase
    {
        private readonly SmartpanelControlViewModel panelViewModel;
        private readonly ITemplateManager templateManager;
        private string templateName;

        public SaveSettingsViewModel(SmartpanelControlViewModel panelViewModel, ITemplateManager templateManager)
        {
            this.panelViewModel = panelViewModel;
            this.templateManager = templateManager;
            this.SaveCommand = new RelayCommand(window => this.Save(window as Window), window => !string.IsNullOrWhiteSpace(this.TemplateName));
            this.CancelCommand = new RelayCommand(window => (window as Window)?.Close());
        }

        /// <summary>
        /// The name typed in the dialog.
        /// </summary>
        public string TemplateName
        {
            get { return this.templateName; }
            set { this.templateName = value; this.OnPropertyChanged("TemplateName"); }
        }

        /// <summary>
        /// The name the template was saved under; null when nothing was saved.
        /// </summary>
        public string FileName { get; private set; }

        public ICommand SaveCommand { get; }

        public ICommand CancelCommand { get; }

        private void Save(Window window)
        {
            this.FileName = this.TemplateName.Trim();
            this.templateManager.SaveTemplate(this.panelViewModel.CurrentTemplate, this.FileName);
            window?.Close();
        }
    }
}
