/*
 * Edits one connection entry in a window. The list-and-index constructor copies that entry's
 * fields into the form, Save writes the form back onto the same object, and Cancel closes without
 * touching it. Because ConnectionType is a class, saved changes show up in the caller's list
 * without anything being returned.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.ComponentModel;
using Fenvato.Smartpoint.Admin.code;

namespace Fenvato.Smartpoint.Admin
{
	/// <summary>
	/// Interaction logic for EditConnections.xaml
	/// </summary>
	public partial class EditConnections : Window
	{
        ConnectionType selectedConnection = null;
     
		public EditConnections()
		{
			this.InitializeComponent();
		}

        public EditConnections(List<ConnectionType> connections, int index)
        {
            this.InitializeComponent();
            // An index outside the list throws ArgumentOutOfRangeException before any field is
            // filled.
            selectedConnection = connections[index];

            // The two items are the same strings as the subclass names; a TypeString matching
            // neither leaves nothing selected.
            TypeComboBox.Items.Clear();
            TypeComboBox.Items.Add("GdConnection");
            TypeComboBox.Items.Add("GwsConnection");
            if (selectedConnection.TypeString == "GdConnection")
            {
                TypeComboBox.SelectedIndex = 0;
            }            
            else if (selectedConnection.TypeString == "GwsConnection")
            {
                TypeComboBox.SelectedIndex = 1;
            }
            TypeComboBox.SelectedItem = selectedConnection.TypeString;

            IdTextBox.Text = selectedConnection.Id;
            DescTextBox.Text = selectedConnection.Description;
            GdsTextBox.Text = selectedConnection.Gds;
            UapiKeyTextBox.Text = selectedConnection.UniversalApiKey;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            // SelectedValue here is the chosen string item, or null when nothing is selected,
            // which then sets TypeString to null.
            selectedConnection.TypeString = TypeComboBox.SelectedValue as string;
            // Only these five fields are written back; other properties such as IsDefault or
            // BranchId keep their values.
            selectedConnection.Id = IdTextBox.Text;
            selectedConnection.Description = DescTextBox.Text;
            selectedConnection.Gds=GdsTextBox.Text;
            selectedConnection.UniversalApiKey = UapiKeyTextBox.Text;

            this.Close();
        }

        
	}
}
