/*
 * Backs a WPF search panel for client profiles: company and person names feed a caller-supplied
 * search function whose results fill a tree view, and selecting or expanding tree items calls
 * further caller-supplied functions whose results fill observable line lists per TypeLine
 * category. The view model keeps a reference to the TreeView passed into a search. It uses that
 * reference to attach Expanded handlers to generated containers, and to select and expand a single
 * or previously selected company. RefreshProfilesTree depends on that reference, so a search must
 * run first. Line check states are also reconciled here, and list items can be copied to the
 * clipboard.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using Fenvato.ClientProfileViewer.Models;
using Fenvato.ClientProfileViewer.Properties;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Helpers.PNR;
using Fenvato.ClientProfileViewer.Views;


namespace Fenvato.ClientProfileViewer.ViewModels
{
    /// <summary>
    /// All data access goes through the Func properties, which a host must assign. While any of
    /// them is null, the matching command or handler does nothing.
    /// </summary>
    public class ClientProfileSearchControlViewModel : ViewModelBase
    {
        [Obsolete("To be removed")]
        ICommand moveClientProfileClick;
        ICommand searchClientProfileClick;
        ICommand treeViewItemChanged;

        /// <summary>
        /// These tables are created here and exposed through LoadedProfiles and LoadedClientFiles.
        /// Nothing in this class reads or fills them.
        /// </summary>
        Hashtable loadedProfiles;
        Hashtable loadedClientFiles;

        ObservableCollection<string> marclientFiles;
        ObservableCollection<string> barclientFiles;
        ObservableCollection<string> parclientFiles;

        /// <summary>
        /// These are the backing fields for MarVisibility, BarVisibility, ParVisibility and
        /// SncfVisibility, which differ from them only in letter case. Until a value is assigned,
        /// they hold default(Visibility), which is Visible.
        /// </summary>
        Visibility MARVisibility;
        Visibility BARVisibility;
        Visibility PARVisibility;
        Visibility SNCFVisibility;

        string companyName;
        string personName;

        object selectedTreeItem;
        IEnumerable<object> businessCollection;
        ObservableCollection<ClientProfileButton> additionalButtonsList;

        ObservableCollection<GridClientFileLine> optionalClientFiles;

        bool searchOnlyBar;
        bool isOptionalsVisible;
        bool BarIsSelected;
        bool ParIsSelected;
        bool MarIsSelected;
        bool SNCFIsSelected;

        bool isBusyIndicator;
        RelayCommand copyListviewItems;
        string headingText;
        ImageSource logoImageSource;
        RelayCommand afterExpandCommand;
        
        ICommand moveLine;

        ICommand moveLineGDS;

        bool disableGDS;
        bool canDisableGDS;

        ObservableCollection<LineClientFile> sncfclientFiles;


        /// <summary>
        /// Every collection is created up front so bindings never see null. Starting the names as
        /// empty strings means a search stays blocked until the user types something.
        /// </summary>
        public ClientProfileSearchControlViewModel(): base()
        {
            PersonName = string.Empty;
            CompanyName = string.Empty;
            loadedProfiles = new Hashtable();
            loadedClientFiles = new Hashtable();

            MARClientFiles = new ObservableCollection<string>();
            BARClientFiles = new ObservableCollection<string>();
            PARClientFiles = new ObservableCollection<string>();
            SNCFClientFiles = new ObservableCollection<LineClientFile>();

            OptionalClientFiles = new ObservableCollection<GridClientFileLine>();

            AdditionalButtonsList = new ObservableCollection<ClientProfileButton>();

        }
        /// <summary>
        /// Lots of dynamic events here, no other way found for expanding the treeview
        /// and firing events for click, expanded events
        /// </summary>
        public TreeView TreeViewInstance { get; set; }
        public string CompanyName
        {
            get { return companyName; }
            set
            {
                companyName = value;
                OnPropertyChanged("CompanyName");
            }
        }

        public string PersonName
        {
            get { return personName; }
            set
            {
                personName = value;
                OnPropertyChanged("PersonName");
            }
        }

        /// <summary>
        /// Reads and writes user settings directly, so each assignment is saved at once and
        /// persists across runs.
        /// </summary>
        public bool IsClosingAutomatically
        {
            get { return Settings.Default.IsClosingAutomatically; }
            set
            {
                Settings.Default.IsClosingAutomatically = value;
                Settings.Default.Save();
                OnPropertyChanged("IsClosingAutomatically");
            }
        }

        public IEnumerable<object> BusinessCollection
        {
            get { return businessCollection; }
            set
            {
                businessCollection = value;
                OnPropertyChanged("BusinessCollection");
            }
        }

        public ICommand MoveClientProfileClick { get; set; }

        /// <summary>
        /// Like the other command properties, the command is built on first read and cached, so
        /// every binding shares one instance.
        /// </summary>
        public ICommand SearchClientProfileClick
        {
            get { return searchClientProfileClick ?? (searchClientProfileClick = new RelayCommand(SearchClientProfile)); }
        }

        public ICommand TreeViewItemChanged
        {
            get { return treeViewItemChanged ?? (treeViewItemChanged = new RelayCommand(OnTreeViewItemChanged)); }
        }

        public ICommand AfterExpandCommand
        {
            get { return afterExpandCommand ?? (afterExpandCommand = new RelayCommand(OnTreeViewItemExpanded)); }
        }

        public ICommand CopyListviewItems
        {
            get
            {
                return copyListviewItems ??
                       (copyListviewItems =
                               new RelayCommand(p => CopySelectedItems(p)));
            }
        }

        /// <summary>
        /// Each item becomes its ToString text followed by a space and a newline. For example,
        /// items "A" and "B" give "A \r\nB \r\n" on Windows. When the argument is null or holds no
        /// items, the result is empty and the clipboard is left untouched. Any other argument type
        /// fails at the Collection&lt;Object&gt; cast.
        /// </summary>
        private void CopySelectedItems(Object selectedItems)
        {
            string selectedListViewItems = string.Empty;
            if (selectedItems != null)
            {
                foreach (Object selectedListViewItem in (System.Collections.ObjectModel.Collection<Object>)selectedItems)
                {
                    selectedListViewItems += string.Format("{0} {1}", selectedListViewItem.ToString(), Environment.NewLine);
                }
            }
            if (!string.IsNullOrEmpty(selectedListViewItems))
            {
                Clipboard.Clear();
                Clipboard.SetText(selectedListViewItems);
            }
        }

        /// <summary>
        /// Called with the company name first and the person name second. Its result becomes
        /// BusinessCollection, which the tree displays.
        /// </summary>
        public Func<string, string, IEnumerable<object>> ClientFileSearchFunc { get; set; }

        /// <summary>
        /// Called when a company node expands. Its return value is ignored, so any effect must come
        /// from the function itself.
        /// </summary>
        public Func<Company, string, IEnumerable<object>> PersonalFilesSearchFunc { get; set; }

        /// <summary>
        /// Returns the lines found for a selected tree item, keyed by category. Returning null
        /// means nothing was found and clears SelectedTreeItem.
        /// </summary>
        public Func<Object, Dictionary<TypeLine, List<LineClientFile>>> TreeViewItemChangedFunc { get; set; }
        /// <summary>
        /// The bool result is discarded by OnTreeViewItemExpanded.
        /// </summary>
        public Func<Object, bool> ExpandedTreeViewItemFunc { get; set; }

        [Obsolete("Use MoveClientProfileClick instead.")]
        public Func<ClientProfileSearchControlViewModel, bool> MoveClientProfileAction { get; set; }

        public Hashtable LoadedProfiles
        {
            get { return loadedProfiles; }
            internal set
            {
                loadedProfiles = value;
                OnPropertyChanged("LoadedProfiles");
            }
        }

        public bool IsOptionalsVisible
        {
            get { return isOptionalsVisible; }
            set
            {
                isOptionalsVisible = value;
                OnPropertyChanged("IsOptionalsVisible");
            }
        }

        public Hashtable LoadedClientFiles
        {
            get { return loadedClientFiles; }
            internal set
            {
                loadedClientFiles = value;
                OnPropertyChanged("LoadedClientFiles");
            }
        }

        public ObservableCollection<string> MARClientFiles
        {
            get { return marclientFiles; }
            internal set
            {
                marclientFiles = value;
                OnPropertyChanged("MARClientFiles");
            }
        }

        public ObservableCollection<string> BARClientFiles
        {
            get { return barclientFiles; }
            internal set
            {
                barclientFiles = value;
                OnPropertyChanged("BARClientFiles");
            }
        }

        public ObservableCollection<string> PARClientFiles
        {
            get { return parclientFiles; }
            internal set
            {
                parclientFiles = value;
                OnPropertyChanged("PARClientFiles");
            }
        }

        public bool SearchOnlyBAR
        {
            get { return searchOnlyBar; }
            set
            {
                searchOnlyBar = value;
                OnPropertyChanged("SearchOnlyBAR");
            }
        }

        public ObservableCollection<GridClientFileLine> OptionalClientFiles
        {
            get { return optionalClientFiles; }
            set
            {
                optionalClientFiles = value;
                OnPropertyChanged("OptionalClientFiles");
            }
        }

        public ObservableCollection<ClientProfileButton> AdditionalButtonsList
        {
            get { return additionalButtonsList; }
            set
            {
                additionalButtonsList = value;
                OnPropertyChanged("AdditionalButtonsList");
            }
        }


        /// <summary>
        /// The setter raises no change notification, so bindings on this property do not refresh
        /// when it changes.
        /// </summary>
        public object SelectedTreeItem
        {
            get { return selectedTreeItem; }
            set { selectedTreeItem = value; }
        }

      

        public string HeadingText
        {
            // A null backing value is replaced by an empty string on read, so bindings never
            // receive null.
            get { return headingText ?? (headingText = string.Empty); }
            set
            {
                headingText = value;
                OnPropertyChanged("HeadingText");
            }
        }

        public ImageSource LogoImageSource
        {
            get { return logoImageSource; }
            set
            {
                logoImageSource = value;
                OnPropertyChanged("LogoImageSource");
            }
        }

        [Obsolete("To be removed")]
        void MoveClientProfile(object selectedValue)
        {
            if (MoveClientProfileAction != null && selectedValue != null)
            {
                if (IsClosingAutomatically)
                {
                    ApplicationCommands.Close.Execute(null, null);
                }
                MoveClientProfileAction(this);
                PnrHelper.Instance.RefreshCurrentBookingFile();
            }
        }

        /// <summary>
        /// The method needs a search function, a non-null argument, and at least one non-empty
        /// name, and otherwise does nothing. A non-TreeView argument still runs the search but
        /// skips all container work. TreeViewInstance is set to the cast result, which may be null,
        /// and that also disables RefreshProfilesTree later.
        /// </summary>
        public void SearchClientProfile(object formGrid)
        {
            if (ClientFileSearchFunc != null && formGrid != null)
            {
                if (!string.IsNullOrEmpty(CompanyName) || !string.IsNullOrEmpty(PersonName))
                {
                    BusinessCollection = ClientFileSearchFunc(CompanyName, PersonName);
                    
                    
                    TreeView treeview = formGrid as TreeView;
                    TreeViewInstance = treeview;
                    if (treeview != null && treeview.ItemContainerGenerator != null)
                    {
                       
                        // The layout is updated first so containers for the new items are
                        // generated. An item whose container is still missing is skipped.
                        treeview.UpdateLayout();
                        foreach (object curItem in BusinessCollection)
                        {
                            TreeViewItem curContainer = treeview.ItemContainerGenerator.ContainerFromItem(curItem) as TreeViewItem;
                            if (curContainer != null)
                                curContainer.Expanded += new RoutedEventHandler(ClientProfileSearchControlViewModel_Expanded);
                        }

                       
                        // Only a single result is selected and fully expanded automatically. With
                        // two or more results, the user expands them by hand.
                        if (BusinessCollection.Count() == 1)
                        {
                            TreeViewItem singleContainer = treeview.ItemContainerGenerator.ContainerFromItem(BusinessCollection.First()) as TreeViewItem;
                            if (singleContainer != null)
                            {
                                singleContainer.IsSelected = true;
                                singleContainer.ExpandSubtree();
                            }


                        }
                       
                    }
                }
            }
        }

        /// <summary>
        /// Reruns the last search with the current names and the stored TreeView, then restores the
        /// selection. The tree items are new objects, so the earlier selection is matched by
        /// company Name and not by reference.
        /// </summary>
        public void RefreshProfilesTree()
        {
            if (ClientFileSearchFunc != null)
            {
                if (!string.IsNullOrEmpty(CompanyName) || !string.IsNullOrEmpty(PersonName))
                {
                    // The selection is captured before BusinessCollection is replaced, because
                    // rebuilding the tree can change which item is selected.
                    Object selectedValue = SelectedTreeItem;
                    if (TreeViewInstance != null)
                    {
                        //Recreate tree and expand profiles
                        BusinessCollection = ClientFileSearchFunc(CompanyName, PersonName);
                        // Forces container generation so ContainerFromItem can find the new items.
                        // Items whose containers are still missing get no handler and cannot be
                        // reselected.
                        TreeViewInstance.UpdateLayout();
                        foreach (object curItem in BusinessCollection)
                        {
                            TreeViewItem curContainer = TreeViewInstance.ItemContainerGenerator.ContainerFromItem(curItem) as TreeViewItem;
                            if (curContainer != null)
                                curContainer.Expanded += new RoutedEventHandler(ClientProfileSearchControlViewModel_Expanded);
                        }

                        foreach (object curItem in BusinessCollection)
                        {
                            // Assumes every result is a Company. Any other item type throws here.
                            string name = ((Company)curItem).Name;
                            // A node is reselected only when the captured selection was a Company
                            // with the same Name. Every company sharing that name is selected and
                            // expanded.
                            if (SelectedTreeItem != null && ((selectedValue is Company) && name.Equals(((Company)selectedValue).Name)))
                            {
                                TreeViewItem selContainer = TreeViewInstance.ItemContainerGenerator.ContainerFromItem(curItem) as TreeViewItem;
                                if (selContainer != null)
                                {
                                    selContainer.IsSelected = true;
                                    selContainer.ExpandSubtree();
                                }
                            }


                        }
                    }
                    
                }
            }
        }

        /// <summary>
        /// Attached to company containers by the search and refresh methods. When a container
        /// expands, its Header is passed as a Company to PersonalFilesSearchFunc together with
        /// PersonName. An empty PersonName still passes the null check. A header that is not a
        /// Company is ignored.
        /// </summary>
        void ClientProfileSearchControlViewModel_Expanded(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                if (PersonalFilesSearchFunc != null && PersonName != null)
                {
                    TreeViewItem tvi = sender as TreeViewItem;
                    if (tvi != null)
                    {
                        if (tvi.Header != null)
                        {
                            Company comp = (tvi.Header as Company);
                            if (comp != null)
                            {
                                PersonalFilesSearchFunc(comp, PersonName);
                            }
                        }
                    }
               }
            }
        }

        /// <summary>
        /// Raised after each handled selection change, whether or not any lines were found.
        /// </summary>
        public event EventHandler SelectedMoveItemChanged;
        /// <summary>
        /// For each category present in the result, the matching list is replaced and its selected
        /// flag is set to true. Categories missing from the result keep their earlier lists and
        /// flags, because nothing here clears them or sets a flag back to false. For example, a
        /// result with only MAR and Sncf keys leaves BARClientFiles and PARClientFiles unchanged.
        /// </summary>
        private void OnTreeViewItemChanged(object selectedItem)
        {
            //load the panels of client file
            if (TreeViewItemChangedFunc != null)
            {
                Dictionary<TypeLine, List<LineClientFile>> clientFilesFound = TreeViewItemChangedFunc(selectedItem);

                if (clientFilesFound != null)
                {
                    if (clientFilesFound.Any(c => c.Key == TypeLine.MAR))
                    {
                        // The dictionary holds at most one entry per key, so FirstOrDefault after
                        // Any always returns the entry that was found. Only the Line text of each
                        // entry is kept for the MAR, BAR and PAR lists, while the Sncf list keeps
                        // whole LineClientFile objects.
                        MARClientFiles = new ObservableCollection<string>(clientFilesFound.FirstOrDefault(c => c.Key == TypeLine.MAR).Value.Select(cf => cf.Line));
                        MarSetIsSelected = true;
                    }
                    if (clientFilesFound.Any(c => c.Key == TypeLine.BAR))
                    {
                        BARClientFiles = new ObservableCollection<string>(clientFilesFound.FirstOrDefault(c => c.Key == TypeLine.BAR).Value.Select(cf => cf.Line));
                        BarSetIsSelected = true;
                    }
                    if (clientFilesFound.Any(c => c.Key == TypeLine.PAR))
                    {
                        PARClientFiles = new ObservableCollection<string>(clientFilesFound.FirstOrDefault(c => c.Key == TypeLine.PAR).Value.Select(cf => cf.Line));
                        ParSetIsSelected = true;
                    }
                     if (clientFilesFound.Any(c => c.Key == TypeLine.Sncf))
                    {
                        SNCFClientFiles = new ObservableCollection<LineClientFile>(clientFilesFound.FirstOrDefault(c => c.Key == TypeLine.Sncf).Value);
                        SncfSetIsSelected = true;
                    }
                    //remember the selecteditem to the PNR_KEY thing
                    SelectedTreeItem = selectedItem;
                }
                else
                {
                    SelectedTreeItem = null;
                }
                if (SelectedMoveItemChanged != null)
                {
                    SelectedMoveItemChanged(this, EventArgs.Empty);
                }

            }
        }

        private void OnTreeViewItemExpanded(object selectedItem)
        {
            if (ExpandedTreeViewItemFunc != null)
            {
                ExpandedTreeViewItemFunc(selectedItem);
            }
        }

        public ICommand MoveLine
        {
            get { return moveLine ?? (moveLine = new RelayCommand(LinesToMove)); }
        }

        /// <summary>
        /// IsDisabledGDS is derived from this flag, so it is notified too. For example, setting
        /// true makes IsDisabledGDS return Collapsed.
        /// </summary>
        public bool DisableGDS
        {
            get { return disableGDS; }
            set
            {
                disableGDS = value;
                OnPropertyChanged("DisableGDS");
                OnPropertyChanged("IsDisabledGDS");
            }
        }

        public bool CanDisableGDS
        {
            get { return canDisableGDS; }
            set
            {
                // The value is stored as assigned. Setting false forces the disable flag to
                // true through DisableGDS, so DisableGDS and IsDisabledGDS notify bindings.
                canDisableGDS = value;
                // Setting true leaves DisableGDS as it was. Only false forces it.
                if (!canDisableGDS)
                    DisableGDS = true;
                OnPropertyChanged("CanDisableGDS");
            }
        }

        public Visibility IsDisabledGDS
        {
            get
            {
                if (disableGDS)
                    return Visibility.Collapsed;
                return Visibility.Visible;
            }
        }

        public ObservableCollection<LineClientFile> SNCFClientFiles
        {
            get { return sncfclientFiles; }
            internal set
            {
                sncfclientFiles = value;
                OnPropertyChanged("SNCFClientFiles");
            }
        }

        /// <summary>
        /// Runs when a line's move check is toggled. There are two trigger cases. In the first, any
        /// SNCF line whose text starts with an optional "T/" and then "FID" is checked, and the
        /// selected line matches mailRegex. In the second, the selected line is itself an FID line
        /// and is checked. When either holds, every line that matches mailRegex and has text
        /// different from the selected line is unchecked. Line text is compared, not object
        /// identity, so a duplicate of the selected line's text stays checked.
        /// </summary>
        void LinesToMove(object obj)
        {
            if (obj != null)
            {
                LineClientFile selectedLine = obj as LineClientFile;
                if (selectedLine != null)
                {
                    // Accepts an optional "T/" prefix followed by one of the alternatives, and
                    // matches only at the start of the line.
                    string mailRegex = "^(T/)?(MT\\.|P\\.([a-zA-Z]{3})E\\*)";
                    if (SNCFClientFiles != null && (
                        (SNCFClientFiles.Any(c => System.Text.RegularExpressions.Regex.IsMatch(c.Line, "^(T/)?FID") && c.Move) && System.Text.RegularExpressions.Regex.IsMatch(selectedLine.Line,
                                            mailRegex)) ||
                        (System.Text.RegularExpressions.Regex.IsMatch(selectedLine.Line, "^(T/)?FID") && selectedLine.Move))
                        )
                    {
                        // In the first case, the selected line's own Move value is not checked, so
                        // other matching lines are cleared even when the user has just unchecked
                        // it. In the second case, no line matching mailRegex is equal to the FID
                        // text, so every such line is cleared.
                        foreach (LineClientFile cf in SNCFClientFiles.Where(cf => System.Text.RegularExpressions.Regex.IsMatch(cf.Line, mailRegex) && !cf.Line.Equals(selectedLine.Line)))
                        {
                            //clean previous checks
                            cf.Move = false;
                        }
                    }

                }
            }
        }

        public Visibility MarVisibility
        {
            get { return MARVisibility; }
            set
            {
                MARVisibility = value;
                OnPropertyChanged("MarVisibility");
            }
        }

        public Visibility BarVisibility
        {
            get { return BARVisibility; }
            set
            {
                BARVisibility = value;
                OnPropertyChanged("BarVisibility");
            }
        }

        public Visibility ParVisibility
        {
            get { return PARVisibility; }
            set
            {
                PARVisibility = value;
                OnPropertyChanged("ParVisibility");
            }
        }
        public Visibility SncfVisibility
        {
            get { return SNCFVisibility; }
            set
            {
                SNCFVisibility = value;
                OnPropertyChanged("SncfVisibility");
            }
        }

        /// <summary>
        /// This flag and the three other SetIsSelected flags are set to true by
        /// OnTreeViewItemChanged when their category is found. Only outside code can set them back
        /// to false.
        /// </summary>
        public bool BarSetIsSelected
        {
            get { return BarIsSelected; }
            set
            {
                BarIsSelected = value;
                OnPropertyChanged("BarSetIsSelected");
            }
        }

        public bool ParSetIsSelected
        {
            get { return ParIsSelected; }
            set
            {
                ParIsSelected = value;
                OnPropertyChanged("ParSetIsSelected");
            }
        }

        public bool MarSetIsSelected
        {
            get { return MarIsSelected; }
            set
            {
                MarIsSelected = value;
                OnPropertyChanged("MarSetIsSelected");
            }
        }

        public bool SncfSetIsSelected
        {
            get { return SNCFIsSelected; }
            set
            {
                SNCFIsSelected = value;
                OnPropertyChanged("SncfSetIsSelected");
            }
        }

        /// <summary>
        /// This class never sets this flag itself. It only exposes it for binding.
        /// </summary>
        public bool IsBusyIndicator
        {
            get { return isBusyIndicator; }
            set
            {
                isBusyIndicator = value;
                OnPropertyChanged("IsBusyIndicator");
            }
        }
    }
}
