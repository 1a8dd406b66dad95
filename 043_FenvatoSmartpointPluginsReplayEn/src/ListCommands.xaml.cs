/*
 * Loads the command elements of the replay XML file into a list box, wraps each in a Command
 * control that knows its position, and lets the user delete or send the selected entries.
 * Positions are zero-based list indexes turned into one-based XPath positions, so the list must
 * follow the file's element order. After each delete the file is saved and the list is rebuilt, so
 * the indexes stay aligned.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using Fenvato.Smartpoint.Plugins.ReplayEntries.Common;
using System.Windows.Input;

namespace Fenvato.Smartpoint.Plugins.ReplayEntries
{
    using Constants = Fenvato.Smartpoint.Plugins.ReplayEntries.Common.Constants;
    /// <summary>
    /// Interaction logic for ListCommands.xaml
    /// </summary>
    public partial class ListCommands : UserControl
    {
        public ListCommands()
        {
            this.InitializeComponent();

            PopulateCommands();
        }

        /// <summary>
        /// Deletes the node.
        /// </summary>
        /// <param name="doc">The doc.</param>
        /// <param name="index">The index.</param>
        private static void DeleteNode(ref XmlDocument doc, int index)
        {
            // XPath positions start at 1, so list index 0 selects the first command element; an
            // out-of-range index yields no node and nothing is removed.
            string nodeRoute = string.Concat("/commands/command[", (index + 1), "]");

            var node = doc.SelectSingleNode(nodeRoute);
            if (node != null && node.ParentNode != null) { node.ParentNode.RemoveChild(node); }
        }

        /// <summary>
        /// Populates the commands.
        /// </summary>
        private void PopulateCommands()
        {
            lbCommands.Items.Clear();

            try
            {
                XPathDocument xmlDocument;
                // The file is read fresh on every call. If it is missing, empty (as after it is
                // recreated as a zero-byte file) or not valid XML, the catch makes the information
                // label visible and the list is not shown.
                using (var fileStream = new FileStream(Constants.File, FileMode.Open))
                {
                    xmlDocument = new XPathDocument(XmlReader.Create(fileStream, new XmlReaderSettings { XmlResolver = null }));
                }

                XPathNavigator navigator = xmlDocument.CreateNavigator();
                // Relative to the document root, this matches the same elements, in document
                // order, as the absolute /commands/command paths used for edits and deletes.
                XPathNodeIterator iterator = navigator.Select(Constants.NodeRoute);

                int index = 0;

                while (iterator.MoveNext())
                {
                    var pathNavigator = iterator.Current;

                    if (pathNavigator != null)
                    {
                        var command = pathNavigator.Value;

                        ListBoxItem item = new ListBoxItem();
                        var commandItem = new Command(index, command);
                        commandItem.CommandMouseDoubleClickEvent += new MouseButtonEventHandler(Command_CommandMouseDoubleClickEvent);
                        // The list item's double-click goes to the Command, which raises
                        // CommandMouseDoubleClickEvent back here before switching itself to its
                        // text box.
                        item.MouseDoubleClick += new MouseButtonEventHandler(commandItem.Command_MouseDoubleClick);

                        item.Content = commandItem;
                        lbCommands.Items.Add(item);
                    }

                    // The index advances even when a null navigator is skipped, so it stays equal
                    // to the element's position in the file.
                    index++;
                }

                lbCommands.Visibility = Visibility.Visible;
            }
            catch (Exception)
            {
                lInformation.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Commands the mouse double click event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void Command_CommandMouseDoubleClickEvent(object sender, MouseButtonEventArgs e)
        {
            // Puts every entry back into label view; the double-clicked entry then opens its own
            // text box, so only one entry is edited at a time.
            foreach (ListBoxItem item in lbCommands.Items)
                (item.Content as Command).SetVisibilityState(Visibility.Visible, Visibility.Collapsed);
        }

        /// <summary>
        /// Handles the Click event of the Delete control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            // An empty list means there is nothing to delete, and the file is not loaded.
            if (lbCommands.Items.Count == 0) { return; }
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(Constants.File);

            // The loop walks backwards so that removing an element does not shift the positions of
            // lower selected elements still to be deleted. For example, with list items 1 and 3
            // selected, position 4 is removed first and position 2 still points at the same
            // element.
            for (int i = lbCommands.Items.Count - 1; i >= 0; i--)
            {
                var item = lbCommands.Items[i];
                if ((item as ListBoxItem).IsSelected) { DeleteNode(ref doc, i); }
            }

            XmlWriter writer = XmlWriter.Create(Constants.File);
            doc.Save(writer);
            writer.Close();

            // Rebuilding gives the remaining entries new indexes that match their new positions in
            // the file.
            PopulateCommands();
        }
        /// <summary>
        /// Handles the Click event of the Send control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void Send_Click(object sender, RoutedEventArgs e)
        {
            // The IsReplayCommand flag in general storage is set around the sends and cleared once
            // the loop finishes.
            App.HostContainer.StoreValueInGeneralStorage("IsReplayCommand", true);

            foreach (ListBoxItem item in lbCommands.Items)
            {                
                // When nothing is selected, every entry is sent in list order; otherwise only the
                // selected ones are. Each entry is echoed to the terminal and then sent as a host
                // command.
                if ( item.IsSelected || lbCommands.SelectedItems.Count <= 0)
                {
                    var command = (item.Content as Command);
                    App.UIHelper.AddMessageInTerminal(command.GetCommandText, App.UIHelper.CurrentTEControl, false);
                    App.HostContainer.SendHostCommand(command.GetCommandText, App.UIHelper.CurrentTEControl, true);
                }
            }

            App.HostContainer.StoreValueInGeneralStorage("IsReplayCommand", false);
        }

    }
}
