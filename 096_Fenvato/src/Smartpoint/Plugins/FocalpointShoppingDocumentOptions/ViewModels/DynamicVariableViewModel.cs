/*
 * View model for a dialog that shows a titled value, an optional list of items and a command list.
 * Both commands close the window through SmartpointCommands.CloseWindow. Before closing, Documnent
 * sets Succeed to true and Close sets it to false, so the caller can read the choice afterwards.
 */
namespace Fenvato.Smartpoint.Plugins.FocalpointShoppingDocumentOptions.ViewModels
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Input;
    using Fenvato.DocumentationLibrary.ViewModels;
    using Fenvato.MvvmHelper;
    using Fenvato.MvvmHelper.ViewModels;

    /// <summary>
    /// Dynamic variable view model.
    /// </summary>
    public class DynamicVariableViewModel : ViewModelBase
    {
        public List<KeyValuePair<string, string>> Items { get; set; }

        public string Title { get; set; }

        public string Value { get; set; }

        public List<VariableViewModel> CommandList { get; set; }

        public Visibility ComboboxVisibility { get; set; }

        public DynamicVariableViewModel()
        {
            // Succeed is set before the window closes, so it already holds the choice when the
            // caller resumes.
            this.Close = new RelayCommand(o =>
            {
                Succeed = false;
                SmartpointCommands.CloseWindow.Execute(null, null);
            });
            this.Documnent = new RelayCommand(o =>
            {
                Succeed = true;
                SmartpointCommands.CloseWindow.Execute(null, null);
            });
        }

        public bool Succeed { get; set; }

        public ICommand Documnent { get; set; }

        public ICommand Close { get; set; }
    }
}
