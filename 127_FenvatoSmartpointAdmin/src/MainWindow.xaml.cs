/*
 * Builds an admin window that edits two files sitting next to the tool: the application settings
 * section of Fenvato.Smartpoint.exe.config and the connection list in ConnectionTypes.xml. On
 * startup the constructor reads ConnectionTypes.xml, decrypting it in memory if needed, into
 * ConnectionType objects bound to the grid. It then turns every configured setting into a
 * generated check box or text box. Each generated control stores its setting name in Tag, and
 * SaveSettings later uses that name to write the values back. The remaining handlers encrypt or
 * decrypt the connection file, after a password check for decryption, and open an edit dialog for
 * the selected connection.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using System.Xml.Linq;
using Fenvato.Smartpoint.Admin.code;

namespace Fenvato.Smartpoint.Admin
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The same list instance is the grid's ItemsSource and is handed to the edit dialog, so
        /// both work on the same objects.
        /// </summary>
        private List<ConnectionType> Connections { get; set; }

        public MainWindow()
        {
            InitializeComponent();

            //show in the title when the tool runs elevated
            var isAdministrator = new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
            if (isAdministrator)
                Title = "Administrator: " + Title;

            // Reads and parses ConnectionTypes.xml through the property getter. A missing file
            // throws FileNotFoundException, and nothing here catches it, so the window is not
            // created.
            Connections = AvailableConnectionTypes;
            dataGrid1.ItemsSource = Connections;
            // Runs after the grid is bound and only fills the settings panel. It shows a message
            // and leaves the panel empty when the config file is absent.
            LoadSettings();
        }

        private void saveButton_Click(object sender, RoutedEventArgs e)
        {
            SaveSettings();
            MessageBox.Show("Your settings have now been saved. Please ensure that you restart Smartpoint to load the settings.",
                            Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            Close();
        }

        /// <summary>
        /// MessageBoxResult.No is the default button, so pressing Enter keeps the window open.
        /// </summary>
        private void closeButton_Click(object sender, RoutedEventArgs e)
        {
            var result = MessageBox.Show("This will close this window without saving any changes. Do you want to continue?",
                                         Title, MessageBoxButton.YesNo, MessageBoxImage.Asterisk, MessageBoxResult.No);
            if (result == MessageBoxResult.Yes)
                Close();
        }

        private void SaveSettings()
        {
            var configuration = GetConfiguration();
            // Unlike LoadSettings, a missing config file is skipped here without a message.
            if (!configuration.HasFile)
                return;
            var settingsSection = configuration.SectionGroups["applicationSettings"]
                                      .Sections["Fenvato.Smartpoint.Properties.Settings"] as ClientSettingsSection;

            //write every generated text box and check box back to its setting
            foreach (var control in ExtensionMethods.FindChildren<Control>(panel))
            {
                // Uses exact type equality, so subclasses of TextBox or CheckBox would be ignored.
                // The Label controls in each generated row fall through both branches.
                if (control.GetType() == typeof(TextBox))
                {
                    var textBox = (TextBox) control;
                    // Blank input clears the element's children through InnerXml. Other text goes
                    // through InnerText, which escapes characters such as < and &.
                    if (string.IsNullOrWhiteSpace(textBox.Text))
                        settingsSection.Settings.Get(textBox.Tag.ToString()).Value.ValueXml.InnerXml = string.Empty;
                    else
                        settingsSection.Settings.Get(textBox.Tag.ToString()).Value.ValueXml.InnerText = textBox.Text.Trim();
                }
                else if (control.GetType() == typeof(CheckBox))
                {
                    var checkBox = (CheckBox) control;
                    // IsChecked is a nullable bool, so this writes "True" or "False", the exact
                    // strings LoadSettings looks for to build a check box again.
                    settingsSection.Settings.Get(checkBox.Tag.ToString()).Value.ValueXml.InnerXml = checkBox.IsChecked.ToString();
                }
            }

            // Modified mode with forceSaveAll true writes the section back even if the
            // configuration API did not flag it as changed.
            configuration.Save(ConfigurationSaveMode.Modified, true);
        }

        private void LoadSettings()
        {
            var configuration = GetConfiguration();
            if (!configuration.HasFile)
            {
                MessageBox.Show("The application could not find the configuration file for Smartpoint. Please ensure that this application is in the same folder as Fenvato.Smartpoint.exe.config.",
                                Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            var settingsSection = configuration.SectionGroups["applicationSettings"]
                                      .Sections["Fenvato.Smartpoint.Properties.Settings"] as ClientSettingsSection;

            //boolean settings get a check box, all others a labelled text box
            foreach (SettingElement setting in settingsSection.Settings)
            {
                var value = setting.Value.ValueXml.InnerText;
                // The comparison is ordinal and case-sensitive, so a stored value of "true"
                // becomes a text box, not a check box.
                if (value.Equals("True") || value.Equals("False"))
                {
                    var checkBox = new CheckBox {Content = setting.Name};
                    bool isChecked;
                    // Always succeeds here, because only "True" or "False" reach this branch.
                    if (bool.TryParse(value, out isChecked))
                    {
                        checkBox.IsChecked = isChecked;
                        checkBox.Tag = setting.Name;
                        panel.Children.Add(checkBox);
                    }
                }
                else
                {
                    // Each non-boolean setting gets one horizontal row: a bold name label followed
                    // by a 200-wide text box. The Tag on the text box holds the setting name.
                    var row = new StackPanel
                                  {
                                      HorizontalAlignment = HorizontalAlignment.Left,
                                      Orientation = Orientation.Horizontal
                                  };
                    row.Children.Add(new Label {FontWeight = FontWeights.Bold, Content = setting.Name});
                    row.Children.Add(new TextBox {Text = value, Width = 200d, Tag = setting.Name});
                    panel.Children.Add(row);
                }
            }
        }

        private void encryptButton_Click(object sender, RoutedEventArgs e)
        {
            var result = MessageBox.Show("Are you sure you want to encrypt the connection file?", "Fenvato SmartPoint",
                                         MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
            if (result == MessageBoxResult.No)
                return;

            // Security is called with the file name and the element name "connectionStrings". The
            // startup read detects the encrypted form by looking for an EncryptedData element.
            Security.EncryptXmlFile("ConnectionTypes.xml", "connectionStrings");
            MessageBox.Show("The connection file have now been encrypted.", "Fenvato SmartPoint",
                            MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        private void decryptButton_Click(object sender, RoutedEventArgs e)
        {
            var passphrase = Microsoft.VisualBasic.Interaction.InputBox("Please enter the password to decrypt the connection file.",
                                                                        "Fenvato SmartPoint", "", -1, -1);
            // An empty or cancelled input box returns an empty string, which fails validation
            // before any hashing.
            if (!ValidatePassphrase(passphrase))
            {
                MessageBox.Show("Invalid password - please try again.", "Fenvato SmartPoint",
                                MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            Security.DecryptXmlFile("ConnectionTypes.xml");
            MessageBox.Show("The connection file have now been decrypted.", "Fenvato SmartPoint",
                            MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        private static Configuration GetConfiguration()
        {
            // The config file name has no directory part.
            var fileMap = new ExeConfigurationFileMap {ExeConfigFilename = "Fenvato.Smartpoint.exe.config"};
            return ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
        }

        private static bool ValidatePassphrase(string userPassphrase)
        {
            if (string.IsNullOrEmpty(userPassphrase))
                return false;

            var md5 = new MD5CryptoServiceProvider();
            // Encoding.Default takes the system's active code page. The same passphrase can
            // therefore hash differently on machines with different code pages if it has non-ASCII
            // characters.
            var hash = md5.ComputeHash(Encoding.Default.GetBytes(userPassphrase));

            var hashText = new StringBuilder();
            // Each byte becomes two lowercase hex digits, so the 16-byte MD5 hash gives a
            // 32-character string.
            foreach (var hashByte in hash)
                hashText.Append(hashByte.ToString("x2"));

            // Compares the hex digest with the fixed string, ignoring case.
            return hashText.ToString().Equals("PASSPHRASE_HASH_PLACEHOLDER", StringComparison.OrdinalIgnoreCase);
        }

        public List<ConnectionType> AvailableConnectionTypes
        {
            get
            {
                var file = new FileInfo("ConnectionTypes.xml");
                if (!file.Exists)
                    throw new FileNotFoundException("ConnectionTypes.xml couldn't be found!");

                // A null resolver keeps Load from fetching external DTDs or entities.
                var xmlDoc = new XmlDocument {XmlResolver = null};
                xmlDoc.Load(file.FullName);

                //decrypt in memory when the file has been encrypted
                var encryptedElement = xmlDoc.GetElementsByTagName("EncryptedData")[0] as XmlElement;
                // Only the first EncryptedData element is checked. Decryption changes the
                // in-memory document only; the file on disk stays encrypted.
                if (encryptedElement != null)
                    Security.DecryptXml(xmlDoc);

                // Wraps the XmlDocument in a reader so the rest of the getter can query it with
                // LINQ to XML.
                var document = XDocument.Load(new XmlNodeReader(xmlDoc));

                // Only the first GdConnection whose Gds is "1G" is kept, and likewise for "1V"
                // below. Later duplicates are ignored.
                var elsavanConnection = document.Descendants("Connection")
                    .Where(connection => IsGdConnection(connection, "1G"))
                    .Select(connection => CreateGdConnection(connection))
                    .FirstOrDefault();

                var worldspanConnection = document.Descendants("Connection")
                    .Where(connection => IsGdConnection(connection, "1V"))
                    .Select(connection => CreateGdConnection(connection))
                    .FirstOrDefault();

                // Every Connection element is checked, so one without a Type attribute throws
                // NullReferenceException. A missing child element or attribute on a GwsConnection
                // throws the same way. A non-boolean IsDefault makes Convert.ToBoolean throw
                // FormatException.
                var gwsConnections = document.Descendants("Connection")
                    .Where(connection => connection.Attribute("Type").Value.Equals("GwsConnection", StringComparison.OrdinalIgnoreCase))
                    .Select(connection => new GwsConnection
                                              {
                                                  Description = connection.Attribute("Description").Value,
                                                  TypeString = connection.Attribute("Type").Value,
                                                  Id = connection.Attribute("Id").Value,
                                                  Gds = connection.Attribute("Gds").Value,
                                                  HostAccessProfile = connection.Element("hostAccessProfile").Value,
                                                  UniversalApiKey = connection.Attribute("uAPI").Value,
                                                  UserName = connection.Element("userName").Value,
                                                  Password = connection.Element("password").Value,
                                                  Url = connection.Element("url").Value,
                                                  IsDefault = Convert.ToBoolean(connection.Attribute("IsDefault").Value)
                                              });

                // Resulting order: the "1G" connection, then the "1V" connection, then all
                // GwsConnections in document order.
                var connectionTypes = new List<ConnectionType>();
                if (elsavanConnection != null)
                    connectionTypes.Add(elsavanConnection);
                if (worldspanConnection != null)
                    connectionTypes.Add(worldspanConnection);
                if (gwsConnections != null)
                    connectionTypes.AddRange(gwsConnections);

                // This query is lazy, so it reads the document again for each connection in the
                // loop below.
                var credentials = document.Descendants("uApiCredential")
                    .Select(credential => new UniversalApiCredentials
                                              {
                                                  uAPIKey = credential.Attribute("Key").Value,
                                                  username = credential.Element("Username").Value,
                                                  password = credential.Element("Password").Value,
                                                  endpoint = credential.Element("Endpoint").Value,
                                                  branchId = credential.Element("BranchId").Value
                                              });

                //attach the matching Universal API credentials to each connection
                foreach (var connectionType in connectionTypes)
                {
                    // Uses the first credential whose Key matches the connection's uAPI attribute,
                    // compared with culture-sensitive, case-sensitive rules. A connection with no
                    // match keeps its Universal API fields unset.
                    var credential = credentials.FirstOrDefault(
                        item => item.uAPIKey.Equals(connectionType.UniversalApiKey, StringComparison.InvariantCulture));
                    if (credential == null)
                        continue;

                    connectionType.UniversalApiUsername = credential.username;
                    connectionType.UniversalApiPassword = credential.password;
                    connectionType.UniversalApiEndpoint = credential.endpoint;
                    connectionType.BranchId = credential.branchId;
                }

                return connectionTypes;
            }
        }

        /// <summary>
        /// Both the Type and Gds attributes must exist. A missing one throws before the comparison.
        /// </summary>
        private static bool IsGdConnection(XElement connection, string gds)
        {
            return connection.Attribute("Type").Value.Equals("GdConnection", StringComparison.OrdinalIgnoreCase) &&
                   connection.Attribute("Gds").Value.Equals(gds, StringComparison.OrdinalIgnoreCase);
        }

        private static GdConnection CreateGdConnection(XElement connection)
        {
            return new GdConnection
                       {
                           Description = connection.Attribute("Description").Value,
                           TypeString = connection.Attribute("Type").Value,
                           Id = connection.Attribute("Id").Value,
                           SourceId = connection.Element("sourceId").Value,
                           Gds = connection.Attribute("Gds").Value,
                           UniversalApiKey = connection.Attribute("uAPI").Value,
                           IsDefault = Convert.ToBoolean(connection.Attribute("IsDefault").Value)
                       };
        }

        /// <summary>
        /// The button stays enabled even if the selection is cleared, which is why EditButtonClick
        /// checks the index again.
        /// </summary>
        private void ItemSelected(object sender, SelectionChangedEventArgs e)
        {
            EditButton.IsEnabled = true;
        }

        private void EditButtonClick(object sender, RoutedEventArgs e)
        {
            var selectedIndex = dataGrid1.SelectedIndex;
            // SelectedIndex is -1 when no row is selected.
            if (selectedIndex < 0)
                return;

            // The dialog gets the grid's own list plus an index into it. Items.Refresh runs after
            // the modal dialog closes, so the grid redraws its rows from the current objects.
            var editWindow = new EditConnections(Connections, selectedIndex);
            editWindow.ShowDialog();
            dataGrid1.Items.Refresh();
        }
    }
}
