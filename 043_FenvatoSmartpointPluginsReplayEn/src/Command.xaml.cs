using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using System.IO;
using Fenvato.Smartpoint.Plugins.ReplayEntries.Common;
using System.Windows.Input;


namespace Fenvato.Smartpoint.Plugins.ReplayEntries
{
    using Constants = Fenvato.Smartpoint.Plugins.ReplayEntries.Common.Constants;
    /// <summary>
    /// Interaction logic for Command.xaml
    /// </summary>
    public partial class Command : UserControl
    {
        /// <summary>
        /// Position of this command among the command nodes in the file, counted from 0.
        /// </summary>
        private int index;
        public event MouseButtonEventHandler CommandMouseDoubleClickEvent;

        /// <summary>
        /// Initializes a new instance of the <see cref="Command"/> class.
        /// </summary>
        /// <param name="command">The command.</param>
        public Command(int indexNumber, string command)
        {
            this.InitializeComponent();
            index = indexNumber;
            lCommand.Content = command;
            tbCommand.Text = command;
            SetVisibilityState(Visibility.Visible,Visibility.Collapsed);
        }

        /// <summary>
        /// Gets the get command text.
        /// </summary>
        public string GetCommandText
        { get { return lCommand.Content.ToString(); } }        

        /// <summary>
        /// Sets the state of the visibility.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <param name="textbox">The textbox.</param>
        public void SetVisibilityState(Visibility label , Visibility textbox)
        {
            lCommand.Visibility = label;
            tbCommand.Visibility = textbox;
        }

        /// <summary>
        /// Commands the mouse double click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        public void Command_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The owner is told first so it can close other open editors before this one switches
            // to its text box.
            CommandMouseDoubleClickEvent(sender, e);
            SetVisibilityState(Visibility.Collapsed, Visibility.Visible);
            FocusManager.SetFocusedElement(this, tbCommand);
            tbCommand.SelectAll();
            tbCommand.UpdateLayout();
        }

        /// <summary>
        /// Commands the key up.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private void Command_KeyUp(object sender, KeyEventArgs e)
        {
            // Every key release saves the current text to the file, so edits are kept without
            // pressing Enter; Enter also returns to label view.
            lCommand.Content = tbCommand.Text;
            ModifyNode(tbCommand.Text);
            if (e.Key.Equals(Key.Return)){ SetVisibilityState(Visibility.Visible, Visibility.Collapsed); }
           
        }

        /// <summary>
        /// Modifies the node.
        /// </summary>
        /// <param name="text">The text.</param>
        private void ModifyNode(string text)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(Constants.File);

            // The stored 0-based index becomes a 1-based XPath position; index 2 selects
            // command[3].
            string nodeRoute = string.Concat("/commands/command[", (index + 1), "]");

            var node = doc.SelectSingleNode(nodeRoute);
            // If the node is gone the document is written back unchanged.
            if (node != null) { node.InnerText = text; }

            XmlWriter writer = XmlWriter.Create(Constants.File);
            doc.Save(writer);
            writer.Close();
        }
    }
}
