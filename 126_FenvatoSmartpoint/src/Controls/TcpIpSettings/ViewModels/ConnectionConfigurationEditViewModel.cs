using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Controls.TcpIpSettings.Models;

namespace Fenvato.Smartpoint.Controls.TcpIpSettings.ViewModels
{
    /// <summary>
    /// The editor of one host connection: the connection edited and whether the agent saved it.
    /// A connection is saved only with a name no other connection has.
    /// </summary>
    public class ConnectionConfigurationEditViewModel : SimpleViewModelBase
    {
        private readonly ObservableCollection<ConnectionConfigurationModel> connections;
        private string errorMessage;

        public ConnectionConfigurationEditViewModel(ConnectionConfigurationModel connection, EditWindowActions action, ObservableCollection<ConnectionConfigurationModel> connections)
        {
            this.Connection = connection;
            this.Action = action;
            this.connections = connections;
            this.SaveCommand = new RelayCommand(this.Save);
            this.CancelCommand = new RelayCommand(CloseWindow);
        }

        /// <summary>
        /// What the editor was opened for.
        /// </summary>
        public enum EditWindowActions
        {
            NewConnection,
            EditConnection,
            CopyConnection,
            DeleteConnection
        }

        public ConnectionConfigurationModel Connection { get; private set; }

        public EditWindowActions Action { get; private set; }

        /// <summary>
        /// Gets whether the agent saved the connection.
        /// </summary>
        public bool SaveChanges { get; private set; }

        /// <summary>
        /// Gets why the connection cannot be saved; empty when it can.
        /// </summary>
        public string ErrorMessage
        {
            get { return this.errorMessage; }
            private set
            {
                this.errorMessage = value;
                this.OnPropertyChanged("ErrorMessage");
            }
        }

        public ICommand SaveCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        private void Save(object window)
        {
            string name = (this.Connection.Name ?? string.Empty).Trim();
            if (name.Length == 0)
            {
                this.ErrorMessage = "Enter a connection name.";
                return;
            }

            // An edited connection is a copy of one of the list, which may keep its name.
            int sameName = this.connections.Count(c => !ReferenceEquals(c, this.Connection) && string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
            if (sameName > (this.Action == EditWindowActions.EditConnection ? 1 : 0))
            {
                this.ErrorMessage = "A connection named " + name + " already exists.";
                return;
            }

            this.Connection.Name = name;
            this.ErrorMessage = string.Empty;
            this.SaveChanges = true;
            CloseWindow(window);
        }

        private static void CloseWindow(object window)
        {
            var owner = window as Window;
            if (owner != null)
            {
                owner.Close();
            }
        }
    }
}
