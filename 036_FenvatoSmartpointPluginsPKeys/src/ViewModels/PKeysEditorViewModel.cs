/*
 * Backs the PKeys editor: it holds the keys being edited, copies the selected key into editable
 * fields, and writes those fields back into that key when they are assigned. LoadPKeysEditor must
 * run first to fill the collection. The host supplies LoadPKeysDelegate, SaveAsPKeysFileDelegate
 * and FormatCommandDelegate, and FormatCommandDelegate must be set before any load with keys or
 * any selection change, because those paths call it without a null check. Edits stay in
 * KeyAssignment, KeyDescription and SelectedPKeyType until AssignCommandToKey copies them into the
 * selected PKey. When UnsavedChangesExit is set, changing the selection or saving first offers to
 * assign pending edits. Save writes a PKeys root with one node per key, and Save As picks a path
 * and then calls Save.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Xml;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.InstallationData;
using Fenvato.Smartpoint.Plugins.PKeys.Helper;
using Fenvato.Smartpoint.Plugins.PKeys.Models;
using Fenvato.Smartpoint.Plugins.PKeys.Properties;
using Fenvato.Smartpoint.Plugins.PKeys.Views;
using Fenvato.TravelData;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;
using TextBox = System.Windows.Controls.TextBox;

namespace Fenvato.Smartpoint.Plugins.PKeys.ViewModels
{
    public class PKeysEditorViewModel : ViewModelBase
    {
        #region Variables

        /// <summary>
        /// Keys in the order they were loaded; SelectedKeyIndex indexes into this list, and -1
        /// means no key is selected.
        /// </summary>
        private ObservableCollection<PKey> _keyCollection;
        private int _selectedKeyIndex;
        private PKeyType _selectedPKeyType;
        private RelayCommand _saveCommand;
        private RelayCommand _openCommandTagsCommand;
        private string _keyAssignment;
        private string _keyDescription;
        /// <summary>
        /// Static, so every instance of this view model shares one caret position;
        /// ExecuteOpenCommandTagsCommand inserts the picked tag at this index.
        /// </summary>
        private static int _keyAssignmentCaretIndex;
        private RelayCommand _testCommand;
        private RelayCommand _clearCommand;
        private RelayCommand _assignCommand;

        private string _assignmentButtonText;
        private RelayCommand _fileOpenCommand;
        private RelayCommand _saveAsCommand;
        private Func<string, Dictionary<string, PKey>> _loadPKeysDelegate;
        private Action<string> _saveAsPKeysFileDelegate;
        private Action<string> _formatCommandDelegate;
        /// <summary>
        /// Full path of the file being edited. When it is null or empty, Save takes the Save As
        /// route to ask for a path.
        /// </summary>
        private string _currentConfigFile;
        private bool _isGarrinoConnection;
        #endregion

        #region Constructors

        public PKeysEditorViewModel()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Set from outside this class. When it is true, a selection change or a save first offers
        /// to assign the pending edits, then clears the flag.
        /// </summary>
        public bool UnsavedChangesExit
        {
            get;
            set;
        }

        public ObservableCollection<PKey> KeyCollection
        {
            get { return _keyCollection; }
            set
            {
                _keyCollection = value;
                this.OnPropertyChanged("KeyCollection");
            }
        }

        public int SelectedKeyIndex
        {
            get { return _selectedKeyIndex; }
            set
            {
                // This check runs before _selectedKeyIndex changes, so the prompt and the
                // assignment apply to the key being left, not the new one.
                if (UnsavedChangesExit)
                {
                    if (ShowSaveEditsDialog())
                    {
                        AssignCommandToKey();
                    }
                    UnsavedChangesExit = false;
                }
                _selectedKeyIndex = value;
                this.OnPropertyChanged("SelectedKeyIndex");
                // Copies the new key's fields into the edit properties. The SelectedPKeyType
                // setter also updates the button caption.
                if (_selectedKeyIndex > -1)
                {
                    this.SelectedPKeyType = _keyCollection[value].Type;
                    this.KeyAssignment = _keyCollection[value].Assignment;
                    this.KeyDescription = _keyCollection[value].Description;
                }
                else
                {
                    // With no selection the editor resets to an empty Command entry.
                    this.SelectedPKeyType = PKeyType.Command;
                    this.KeyAssignment = String.Empty;
                    this.KeyDescription = String.Empty;
                    this.AssignmentButtonText = Resources.PKEYS_ASSIGN_COMMAND_BUTTON_TEXT;
                }
                // Both branches reach this call, so the view reformats the text box for whatever
                // text is now shown.
                _formatCommandDelegate(this.KeyAssignment);
            }
        }

        public PKeyType SelectedPKeyType
        {
            get { return _selectedPKeyType; }
            set
            {
                _selectedPKeyType = value;
                OnPropertyChanged("SelectedPKeyType");

                // Keeps the button caption matched to the type: Command gets one resource text,
                // and every other type gets the other.
                this.SetAssignmentButtonText();
            }
        }

        public string KeyAssignment
        {
            get { return _keyAssignment; }
            set
            {
                // Null becomes empty, so the later Insert at the caret and the string comparisons
                // never see null.
                _keyAssignment = value ?? String.Empty;
                this.OnPropertyChanged("KeyAssignment");
            }
        }

        public string KeyDescription
        {
            get { return _keyDescription; }
            set
            {
                _keyDescription = value;
                this.OnPropertyChanged("KeyDescription");
            }
        }

        public int KeyAssignmentCaretIndex
        {
            get { return _keyAssignmentCaretIndex; }
            set
            {
                _keyAssignmentCaretIndex = value;
                this.OnPropertyChanged("KeyAssignmentCaretIndex");
            }
        }

        public string AssignmentButtonText
        {
            get { return _assignmentButtonText; }
            set
            {
                _assignmentButtonText = value;
                OnPropertyChanged("AssignmentButtonText");
            }
        }

        public string CurrentConfigFile
        {
            get
            {
                // Returns only the file name for display, e.g. "C:\keys\my.xml" gives "my.xml".
                // The full path stays in the field and is used for saving.
                return Path.GetFileName(_currentConfigFile);
            }
            set
            {
                _currentConfigFile = value;
                OnPropertyChanged("CurrentConfigFile");
            }
        }
        #endregion

        #region Relay Commands
        /// <summary>
        /// Each command is created on its first get and reused after that.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(this.ExecuteSaveCommand));
            }
        }

        public RelayCommand OpenCommandTagsCommand
        {
            get
            {
                return _openCommandTagsCommand ?? (_openCommandTagsCommand = new RelayCommand(this.ExecuteOpenCommandTagsCommand));
            }
        }

        public RelayCommand TestCommand
        {
            get
            {
                return _testCommand ?? (_testCommand = new RelayCommand(this.ExecuteTestCommand));
            }
        }

        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(this.ExecuteClearCommand));
            }
        }

        public RelayCommand AssignCommand
        {
            get
            {
                return _assignCommand ?? (_assignCommand = new RelayCommand(this.ExecuteAssignCommand));
            }
        }

        public RelayCommand FileOpenCommand
        {
            get
            {
                return _fileOpenCommand ?? (_fileOpenCommand = new RelayCommand(this.ExecuteFileOpenCommand));
            }
        }

        public RelayCommand SaveAsCommand
        {
            get
            {
                return _saveAsCommand ?? (_saveAsCommand = new RelayCommand(this.ExecuteFileSaveAsCommand));
            }
        }

        #endregion

        #region Delegates and Actions

        /// <summary>
        /// Called by ExecuteFileOpenCommand with the chosen path. Only the values of the dictionary
        /// it returns are kept, in enumeration order.
        /// </summary>
        public Func<string, Dictionary<string, PKey>> LoadPKeysDelegate
        {
            get
            {
                return _loadPKeysDelegate;
            }
            set
            {
                _loadPKeysDelegate = value;
            }
        }

        /// <summary>
        /// Called by Save As with the full path, after the nested Save has written the file.
        /// </summary>
        public Action<string> SaveAsPKeysFileDelegate
        {
            get
            {
                return _saveAsPKeysFileDelegate;
            }
            set
            {
                _saveAsPKeysFileDelegate = value;
            }
        }

        /// <summary>
        /// Called with the current assignment text after a selection change, a tag or file pick, a
        /// clear, or a load with keys.
        /// </summary>
        public Action<string> FormatCommandDelegate
        {
            get
            {
                return _formatCommandDelegate;
            }
            set
            {
                _formatCommandDelegate = value;
            }
        }

        public bool IsGarrinoConnection
        {
            get 
            {
                // Read again on every get, so it follows whichever terminal control is current at
                // that moment, not the one current when the object was created.
                _isGarrinoConnection = UIHelper.Instance.CurrentTEControl.Gds.Equals(Gds.Garrino) ? true : false;
                return _isGarrinoConnection; 
            }
        }
        #endregion

        #region public/protected methods

        /// <summary>
        /// Fills a new collection from the dictionary values and selects the first key. It writes
        /// the backing fields directly, so the SelectedKeyIndex setter, with its unsaved-edits
        /// prompt, does not run. Only KeyAssignment and the button text raise change notifications
        /// here. An empty dictionary leaves index -1 and a Command type.
        /// </summary>
        public void LoadPKeysEditor(Dictionary<string, PKey> pKeys, string currentConfigFile)
        {
            _keyCollection = new ObservableCollection<PKey>();

            foreach (KeyValuePair<string, PKey> entry in pKeys)
            {
                _keyCollection.Add(entry.Value);
            }
            
            if (_keyCollection.Any())
            {
                _selectedKeyIndex = 0;
                _selectedPKeyType = _keyCollection[0].Type;
                SetAssignmentButtonText();
                KeyAssignment = _keyCollection[0].Assignment;
                _keyDescription = _keyCollection[0].Description;
                // Runs only when there is at least one key, so an empty load works even without a
                // formatting delegate.
                _formatCommandDelegate(this.KeyAssignment);
            }
            else
            {
                _selectedKeyIndex = -1;
                _selectedPKeyType = PKeyType.Command;
                AssignmentButtonText = Resources.PKEYS_ASSIGN_COMMAND_BUTTON_TEXT;
            }
            // Stored without a change notification, and the path is kept exactly as given.
            _currentConfigFile = currentConfigFile;
        }
        #endregion

        #region Relay Command Calls

        #region Form Validation
        /// <summary>
        /// Expects the command parameter to be the form's Grid. Committing its BindingGroup pushes
        /// the bound values through their validation rules. Returns false for a null or non-Grid
        /// parameter, or when the Grid then reports validation errors.
        /// </summary>
        private bool ValidateForm(object obj)
        {
            Grid form = obj as Grid;
            if (form == null)
                return false;

            BindingGroup bindingGroup = form.BindingGroup;

            bool commitEditResult = bindingGroup.CommitEdit();

            if (Validation.GetHasError(form))
                return false;

            return true;
        }

        #endregion

        #region SaveCommand Data

        /// <summary>
        /// Method called to execute SaveCommand
        /// </summary>
        /// <param name="obj">param</param>
        private void ExecuteSaveCommand(object obj)
        {
            // Uses the same prompt as a selection change, so the pending text of the current key
            // is assigned before the file is written.
            if (UnsavedChangesExit)
            {
                if (ShowSaveEditsDialog())
                {
                    this.ExecuteAssignCommand(obj);
                }
                UnsavedChangesExit = false;
            }
            // Without a known path, Save As asks for one and calls back into this method with the
            // path set, so the write happens in that nested call.
            if (!String.IsNullOrEmpty(_currentConfigFile))
            {
                XmlDocument document = new XmlDocument(); 

                // Every save builds a fresh document with a PKeys root, one node per key in
                // collection order, and replaces the whole file.
                XmlNode root = document.CreateElement("PKeys");
                document.AppendChild(root);

                foreach (var key in _keyCollection)
                {
                    Helper.XmlHelper.AppendPKeyNode(root, key);
                }
                document.Save(_currentConfigFile);

                //close the window
                ApplicationCommands.Close.Execute(null, null);
            }
            else
            {
                this.ExecuteFileSaveAsCommand(obj);
            }

            // When the desktop is shown, communications are not managed and we are not connected
            // to Garrino, the Smartpoint PKeys are updated from the Focalpoint PKeys
            // so that both still stay in sync!
            if (!Fenvato.Smartpoint.Properties.Settings.Default.UseManagedCommunications && !Fenvato.Smartpoint.Properties.Settings.Default.HideDesktop && !UIHelper.Instance.CurrentTEControl.Gds.Equals(Gds.Garrino))
            {
                PKeysFileHelper.UpdateSmartpointPKeysFromFocalpointPKeys();

            }
        }
        #endregion

        #region OpenCommandTagsCommand Data

        /// <summary>
        /// Method called to execute OpenCommandTagsCommand
        /// </summary>
        /// <param name="obj">param</param>
        private void ExecuteOpenCommandTagsCommand(object obj)
        {
            // Command keys get a tag from the picker dialog inserted into the text. Every other
            // type gets a chosen file path that replaces the text.
            if (this.SelectedPKeyType == PKeyType.Command)
            {
                // Availables Commands Dialog Initialization
                PKeysCommandsViewModel viewModel = new PKeysCommandsViewModel();
                ISmartDialogWindow pKeyCommandsDialog = UIHelper.Instance.CreateNewSmartDialogWindow(viewModel.ControlID);
                pKeyCommandsDialog.Title = Properties.Resources.PKEYS_AVAILABLE_COMMAND_TAGS_EDITOR_DIALOG_TITLE;
                pKeyCommandsDialog.ResizeMode = ResizeMode.NoResize;
                pKeyCommandsDialog.SizeToContent = SizeToContent.WidthAndHeight;
                pKeyCommandsDialog.Owner = UIHelper.Instance.GetActiveWindow();

                PKeysCommandsView mainView = new PKeysCommandsView();
                mainView.DataContext = viewModel;

                pKeyCommandsDialog.Content = mainView;
                pKeyCommandsDialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                // ShowDialog blocks until the dialog closes. The picker's OK stores the chosen
                // command and closes it; closing any other way leaves SelectedCommandText null, so
                // nothing is inserted.
                pKeyCommandsDialog.ShowDialog();
                var selectedCommandTag = viewModel.SelectedCommandText;

                //Finously, add the tag if any in the KeyAssignment textbox
                if (!String.IsNullOrEmpty(selectedCommandTag))
                {
                    // Inserts at the shared caret index, e.g. "AB" with caret 1 and tag "X" gives
                    // "AXB".
                    this.KeyAssignment = this.KeyAssignment.Insert(KeyAssignmentCaretIndex, selectedCommandTag);
                }
            }
            else
            {
                // A type not listed in the switch, such as None, keeps this empty filter.
                string selectedFileFilter = String.Empty;

                switch (this.SelectedPKeyType)
                {
                    case PKeyType.SoftwarePlus:
                        selectedFileFilter = Resources.PKEYS_SOFTWAREPLUS_FILES_FILTER;
                        break;

                    case PKeyType.Hotkey:
                        selectedFileFilter = Resources.PKEYS_HOTKEYS_FILES_FILTER;
                       
                        break;

                    case PKeyType.Browser:
                        selectedFileFilter = Resources.PKEYS_BROWSER_FILES_FILTER;
                        break;
                }

                OpenFileDialog dialog = new OpenFileDialog();
                dialog.Filter = selectedFileFilter;
                // Only the Garrino GDS opens in the local app-data folder; any other GDS uses the
                // dialog's default folder.
                if (UIHelper.Instance.CurrentTEControl.Gds == Gds.Garrino)
                {
                    dialog.InitialDirectory = Path.Combine(InstalledData.LocalAppDataFolder.FullName, @"Fenvato\SmartPoint");
                }
                dialog.ShowDialog();

                // Cancelling leaves FileName empty, so the existing assignment is kept.
                if (!string.IsNullOrEmpty(dialog.FileName))
                {
                    this.KeyAssignment = dialog.FileName;
                }
            }
            _formatCommandDelegate(this.KeyAssignment);
        }

        #endregion
        #region TestCommand Data

        /// <summary>
        /// Method called to execute TestCommand
        /// </summary>
        /// <param name="obj">param</param>
        private void ExecuteTestCommand(object obj)
        {
            // Testing needs both some non-blank text and a selected key.
            if (string.IsNullOrWhiteSpace(this.KeyAssignment) || this._selectedKeyIndex < 0) return;

            if (this.ValidateForm(obj))
            {
                // The edited values are assigned to the key before it runs, so the test uses what
                // the editor shows, and the key keeps those values even if the file is never
                // saved.
                this.AssignCommandToKey();

                var pKeyToTest = _keyCollection[this._selectedKeyIndex];

                switch (pKeyToTest.Type)
                {
                    case PKeyType.Command:
                        Plugin.PKeyCommandExecute(pKeyToTest);
                        break;

                    case PKeyType.Hotkey:

                        try
                        {
                            // A path that contains an inner space and names an existing file as a
                            // whole is started as is, so it is not split at ".exe" by the rule
                            // below.
                            if (pKeyToTest.Assignment.IndexOf(' ') != -1 
                                && !pKeyToTest.Assignment.StartsWith(" ")
                                && System.IO.File.Exists(pKeyToTest.Assignment))
                            {
                                Process.Start(pKeyToTest.Assignment);
                                break;
                            }

                            // The path up to the first ".exe", without surrounding quotes, is the
                            // program, so e.g. "notepad.exe a.txt" gives program "notepad.exe" and
                            // args " a.txt".
                            const string exePattern = @"^\s*""?(.*?\.exe)""?";
                            Regex exeCheck = new Regex(exePattern);
                            Match m = exeCheck.Match(pKeyToTest.Assignment);

                            // With no ".exe" in the text the match is empty and nothing is
                            // started.
                            if (!string.IsNullOrEmpty(m.Value))
                            {
                                // Removal counts from index 0, where the anchored match starts.
                                var args = pKeyToTest.Assignment.Remove(0, m.Value.Length);
                                // Group 1 is the program without quotes, e.g. "\"C:\a b\x.exe\"
                                // -f" gives program "C:\a b\x.exe" and args " -f".
                                Process.Start(m.Groups[1].Value, args);
                            }
                        }
                        catch (Exception)
                        {
                            // Any failure to start the process shows the message followed by the
                            // assignment text.
                            UIHelper.Instance.ShowMessageBox(Resources.STP_CANT_OPEN_FILE_MSG + pKeyToTest.Assignment+ " ");
                        }
                        break;

                    case PKeyType.Browser:
                        CommandHelper.ExecuteBrowserAction(pKeyToTest);
                        break;

                    case PKeyType.SoftwarePlus:
                        CommandHelper.ExecuteSoftwarePlusAction(pKeyToTest);
                        break;
                }
            }
        }
        #endregion

        #region ClearCommand Data

        /// <summary>
        /// Method called to execute ClearCommand
        /// </summary>
        /// <param name="obj">param</param>
        private void ExecuteClearCommand(object obj)
        {
            // Clears the edit fields, and with a key selected also empties that key and sets its
            // type to None. No prompt is shown, and the change is written only on the next save.
            this.KeyAssignment = String.Empty;
            this.KeyDescription = String.Empty;

            if (_selectedKeyIndex > -1)
            {
                var selectedPKey = _keyCollection[_selectedKeyIndex];

                selectedPKey.Assignment = String.Empty;
                selectedPKey.Description = String.Empty;
                selectedPKey.TerminalEntries.Clear();
                selectedPKey.Type = PKeyType.None;
            }

            _formatCommandDelegate(KeyAssignment);
        }



        #endregion

        #region AssignCommand Data

        /// <summary>
        /// Method called to execute AssignCommand
        /// </summary>
        /// <param name="obj">param</param>
        private void ExecuteAssignCommand(object obj)
        {
            if (this.ValidateForm(obj))
            {
                this.AssignCommandToKey();
            }
        }

        /// <summary>
        /// Writes the edit fields into the selected key. Terminal entries are rebuilt from the text
        /// only when it differs from the key's Assignment. Type and description are always copied.
        /// Empty text or no selection does nothing, so a blank assignment can only be stored
        /// through Clear.
        /// </summary>
        private void AssignCommandToKey()
        {
            if (String.IsNullOrEmpty(this.KeyAssignment) || this._selectedKeyIndex < 0) return;

            var selectedPKey = _keyCollection[this._selectedKeyIndex];
            if (selectedPKey.Assignment != this.KeyAssignment)
            {
                selectedPKey.TerminalEntries.Clear();
                CommandHelper.AddTerminalCommands(selectedPKey, this.KeyAssignment);
            }

            selectedPKey.Type = this._selectedPKeyType;
            selectedPKey.Description = this.KeyDescription;
        }

        #endregion

        #region public/protected methods

        private void SetAssignmentButtonText()
        {
            var assignmentType = this._selectedPKeyType == PKeyType.Command
                ? Resources.PKEYS_ASSIGN_COMMAND_BUTTON_TEXT
                : Resources.PKEYS_ASSIGN_SMARTPOINT_BUTTON_TEXT;
            this.AssignmentButtonText = assignmentType;
        }
        #endregion

        #region FileOpenCommand Data

        /// <summary>
        /// Method called to execute FileOpenCommand
        /// </summary>
        /// <param name="obj">param</param>
        private void ExecuteFileOpenCommand(object obj)
        {
            // Loads a file chosen by the user through LoadPKeysDelegate and makes it the current
            // file for later saves. Cancelling the dialog changes nothing.
            var dialog = new OpenFileDialog();
            dialog.Filter = Resources.PKEYS_FOCALPOINT_FILES_FILTER;
            if (UIHelper.Instance.CurrentTEControl.Gds == Gds.Garrino)
            {
                dialog.InitialDirectory = Path.Combine(InstalledData.LocalAppDataFolder.FullName, @"Fenvato\SmartPoint");
            }
            dialog.ShowDialog();
            if (!string.IsNullOrEmpty(dialog.FileName))
            {
                var pkeysCollection = _loadPKeysDelegate(dialog.FileName);
                this.CurrentConfigFile = dialog.FileName;
                // The existing ObservableCollection is cleared and refilled rather than replaced,
                // so bindings to it keep working and see the change.
                _keyCollection.Clear();
                foreach (KeyValuePair<string, PKey> entry in pkeysCollection)
                {
                    
                    _keyCollection.Add(entry.Value);
                }
                // Going through the property resets the edit fields to an empty Command entry and
                // notifies the view.
                SelectedKeyIndex = -1;
            }
        }
        #endregion

        #region SaveAsCommand Data

        /// <summary>
        /// Method called to execute SaveAsCommand
        /// </summary>
        /// <param name="obj">param</param>
        private void ExecuteFileSaveAsCommand(object obj)
        {
            // The prompt runs before the file dialog, so pending edits are assigned even if the
            // user then cancels.
            if (UnsavedChangesExit)
            {
                if (ShowSaveEditsDialog())
                {
                    this.ExecuteAssignCommand(obj);
                }
                UnsavedChangesExit = false;
            }
            var dialog = new SaveFileDialog();
            dialog.Filter = Resources.PKEYS_FOCALPOINT_FILES_FILTER;
            dialog.ShowDialog();
            if (!string.IsNullOrEmpty(dialog.FileName))
            {
                // Setting the path first sends ExecuteSaveCommand down its write branch instead of
                // back into this method.
                this.CurrentConfigFile = dialog.FileName;
                this.ExecuteSaveCommand(null);
                SaveAsPKeysFileDelegate(dialog.FileName);
            }
        }

        /// <summary>
        /// Returns true only when the user answers Yes, with Yes as the default button. It returns
        /// false without asking when the key's Assignment already equals KeyAssignment. Only the
        /// assignment text is compared, so a changed description or type alone does not prompt.
        /// </summary>
        private bool ShowSaveEditsDialog()
        {
            var selectedPKey = _keyCollection[_selectedKeyIndex];
            if (IsModifiedPKeyValueAssigned(selectedPKey)) return false;
            
            string message = string.Format(Properties.Resources.PKEYS_EDITOR_KEY_MODIFIED_BUT_NOT_ASSIGNED, selectedPKey.Name);

            return UIHelper.Instance.ShowMessageBox(message, MessageBoxButton.YesNo, MessageBoxImage.Question,
                                                    MessageBoxResult.Yes) ==
                   MessageBoxResult.Yes;
        }

        /// <summary>
        /// A null key or a null assignment returns false, which makes ShowSaveEditsDialog ask.
        /// </summary>
        private bool IsModifiedPKeyValueAssigned(PKey pkey)
        {
            if (pkey == null || pkey.Assignment == null) return false;
            
            if (pkey.Assignment.Equals(KeyAssignment)) return true;
            
            return false;
        }
        #endregion 

        #endregion

       
    }
}
