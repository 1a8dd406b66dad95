using System;
using System.Collections.ObjectModel;
using System.Windows;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpanel.Interfaces.Models;
using Fenvato.Smartpoint.Controls.Pnr;

namespace Fenvato.Smartpanel.Models
{
   /// <summary>
   /// This class is used to represent the tabs in the smartpanel and have the required elements to configure each tab
   /// and also to update each tab with new data.
   /// </summary>
   public class TabItemModel : ViewModelBase, ITabItemModel
   {
      #region Members
      /// <summary>
      /// Readonly and set once in the constructor, so the id stays fixed for the tab's lifetime and
      /// two instances never share one.
      /// </summary>
      private readonly string tabItemId;
      private object tabItemControl;
      private string header;
      private bool isEnabled;
      private ObservableCollection<ISmartPanelButtonModel> buttonsCollection;
      private Visibility isVisible;
      #endregion

      #region Constructor

      /// <summary>
      /// Default constructor used to initialize the member variables.  
      /// </summary>
      public TabItemModel()
      {
         // A fresh GUID string per instance, so tabs with the same header can still be told apart
         // by id.
         tabItemId = Guid.NewGuid().ToString();
      }

      #endregion

      #region Tab Properties
      /// <summary>
      /// Holds a single tier core in order to provide functionality ands presentation to the tab. 
      /// </summary>
      public object TabItemControl
      {
         get { return tabItemControl; }
         set
         {
            tabItemControl = value;
            // The name passed to OnPropertyChanged must match the property name exactly or
            // bindings on this property stop updating; the same holds for each setter below.
            OnPropertyChanged("TabItemControl");
         }
      }
      /// <summary>
      /// The header for the tab. It will be the name of the controler displayed in the tab.
      /// </summary>
      public string Header
      {
         get { return header; }
         set
         {
            header = value;
            OnPropertyChanged("Header");
         }
      }
      /// <summary>
      /// This property will esnable and disable a tab. So there is full control from the plugin itself in order to
      /// show or hide some tabs owned by it 
      /// </summary>
      public bool IsEnabled
      {
         get { return isEnabled; }
         set
         {
            isEnabled = value;
            OnPropertyChanged("IsEnabled");
         }
      }

      /// <summary>
      /// This property is the collection of the button that will be shown in the footer of the smartpanel
      /// </summary>
      public ObservableCollection<ISmartPanelButtonModel> ButtonsCollection
      {
         get { return buttonsCollection; }
         set
         {
            // Replacing the collection raises a change for ButtonsCollection itself, while edits
            // inside the collection are raised by the ObservableCollection; the field starts null
            // until a collection is assigned.
            buttonsCollection = value;
            OnPropertyChanged("ButtonsCollection");
         }
      }

      /// <summary>
      /// This property is the common property to set a tab visible or not.
      /// </summary>
      public Visibility IsVisible
      {
         // Starts at the default Visibility value and at false for IsEnabled, so a new tab is
         // visible but disabled until its owner sets them.
         get { return isVisible; }
         set
         {
            isVisible = value;
            OnPropertyChanged("IsVisible");
         }
      }

      /// <summary>
      /// This is the refresh method to update the data in the tab correctly, depends on the plugin business flow.
      /// </summary>
      public Action<ITemplateModel> RefreshAction { get; set; }
      /// <summary>
      /// The unique identifier of the tab.
      /// </summary>
      public string TabItemId
      {
         get { return tabItemId; }
      }

      /// <summary>
      /// The delegates here start null and are assigned by the tab's owner, so a caller must check
      /// for null before invoking any of them.
      /// </summary>
      public Action<double> RefreshContainerHeightAction { get; set; }

      /// <summary>
      /// To refresh the tab after the pnr is being retrieved or displayed.
      /// </summary>
      public Action<BookingFileDisplayedEventArgs> OnBookingFileDisplayed { get; set; }

      /// <summary>
      /// To refresh the tab data.
      /// </summary>
      public Action<ITemplateModel> RefreshTabData { get; set; }
      #endregion

   }
}
