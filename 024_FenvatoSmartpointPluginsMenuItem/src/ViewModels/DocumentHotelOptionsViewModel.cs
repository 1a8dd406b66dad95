/*
 * Acts as the view model behind the action link on a hotel room rate line. The constructor keeps
 * the menu items and binds OnClickCommand to TitleLink_MouseLeftButtonDown. That method calls
 * InitializesContextMenu, which puts all items into a new context menu and opens it at once,
 * whatever the item count.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Plugins.HotelAvailability.ViewModels;
using Fenvato.Smartpoint.Plugins.MenuItemInjector.Views;

namespace Fenvato.Smartpoint.Plugins.MenuItemInjector.ViewModels
{
    [View(ViewType = typeof(DocumentOptionView))]
    public class DocumentHotelOptionsViewModel : RoomRateActionBase
    {
        private ContextMenu contextMenu;
        private List<MenuItem> list;

        public ContextMenu ContextMenu
        {
            get => contextMenu;
            set
            {
                contextMenu = value;
                OnPropertyChanged("ContextMenu");
            }
        }

        public System.Windows.Input.ICommand OnClickCommand { get; set; }

        /// <summary>
        /// The list is stored by reference, so items added to it later appear the next time the
        /// menu is built.
        /// </summary>
        public DocumentHotelOptionsViewModel(List<MenuItem> list)
        {
            this.list = list;
            OnClickCommand = new RelayCommand(i => TitleLink_MouseLeftButtonDown());
        }

        public void InitializesContextMenu()
        {

            // Clearing the previous menu detaches its items, because a WPF element can have only
            // one logical parent. Without this step, adding the same items to the new menu would
            // throw.
            ContextMenu?.Items.Clear();

            var context = new ContextMenu();
            list.ForEach(e => context.Items.Add(e));

            // The menu is opened before it is assigned, so the view receives an already open menu
            // through the property change.
            context.IsOpen = true;

            ContextMenu = context;
        }

        public void TitleLink_MouseLeftButtonDown()
        {
            InitializesContextMenu();
        }

        string linkText;

        public string LinkText
        {
            get => linkText;
            set
            {
                linkText = value;
                OnPropertyChanged("LinkText");
            }

        }



    }
}
