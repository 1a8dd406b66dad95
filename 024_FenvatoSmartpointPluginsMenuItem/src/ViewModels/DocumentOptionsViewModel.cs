/*
 * Acts as the view model behind the document action link on an air shopping result. The
 * constructor picks the tooltip and decides whether a click shows a menu, based on how many items
 * were passed in. ExecuteDocumentActionsCommand runs ExecuteDocumentActions. That method either
 * opens a context menu built from MenuItemCollection or raises Click on the only item directly.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Fenvato.MvvmHelper;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Plugins.FocalpointShopping.ViewModels;
using Fenvato.Smartpoint.Plugins.MenuItemInjector.Views;
using Resources = Fenvato.Smartpoint.Plugins.MenuItemInjector.Properties.Resources;

namespace Fenvato.Smartpoint.Plugins.MenuItemInjector.ViewModels
{
    [View(ViewType = typeof(DocumentOptionView))]
    public class DocumentOptionsViewModel : CustomActionViewModelBase
    {
        private bool showContextMenu;
        private string documentOptionsTooltip;
        private ContextMenu contextMenu;
        private RelayCommand executeDocumentActionsCommand;

        /// <summary>
        /// With one item, the tooltip is that item's header and a click runs it directly. With
        /// three items, the tooltip is the shared resource text and ShowContextMenu is true. For an
        /// empty list, MenuItemCollection stays null.
        /// </summary>
        public DocumentOptionsViewModel(List<MenuItem> menuItemList)
        {
            if (menuItemList.Any())
            {
                documentOptionsTooltip = menuItemList.Count == 1
                    ? menuItemList.First().Header.ToString()
                    : Resources.DOCUMENTOPTIONS_TOOLTIP;
                showContextMenu = menuItemList.Count > 1;
                MenuItemCollection = menuItemList;
            }
        }

        public System.Windows.Input.ICommand ExecuteDocumentActionsCommand
        {
            // The command is created on first access and then reused.
            get => executeDocumentActionsCommand ?? (executeDocumentActionsCommand = new RelayCommand(a => ExecuteDocumentActions()));
        }
        public bool ShowContextMenu
        {
            get => showContextMenu;
            set
            {
                showContextMenu = value;
                OnPropertyChanged("ShowContextMenu");
            }
        }
        public string DocumentOptionsTooltip
        {
            get => documentOptionsTooltip;
            set
            {
                documentOptionsTooltip = value;
                OnPropertyChanged("DocumentOptionsTooltip");
            }
        }
        public ContextMenu ContextMenu
        {
            get => contextMenu;
            set
            {
                contextMenu = value;
                OnPropertyChanged("ContextMenu");
            }
        }

        public List<MenuItem> MenuItemCollection { get; set; }

        private void ExecuteDocumentActions()
        {
            // ShowContextMenu is fixed by the constructor from the item count, unless it is set
            // again through the property.
            if (ShowContextMenu)
            {
                // Detaches the items from the previous menu, since each MenuItem can belong to
                // only one menu at a time.
                ContextMenu?.Items.Clear();

                var context = new ContextMenu();
                MenuItemCollection.ForEach(e => context.Items.Add(e));
                // Opening is queued at ApplicationIdle priority, so the menu opens only after the
                // dispatcher has finished the current click.
                Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                    new System.Action(() => context.IsOpen = true));
                ContextMenu = context;
            }
            else
            {
                // With a single item, raising its ClickEvent runs that item's handlers as if it
                // had been clicked in a menu.
                if (MenuItemCollection.Any())
                    MenuItemCollection.First().RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
            }
        }
    }
}
