/*
 * Hosts closeable tab items in a TabControl that registers itself with the shared App.UIHelper and
 * keeps its own items in a dictionary keyed by name. At runtime each instance gets a fresh Guid.
 * Once loaded, it is registered and its tab items are renamed through UIHelper, and
 * ParentSmartpointContainer must be set by then. Close requests bubbling up from a
 * CloseableTabItem go back to UIHelper for removal. CreateControl builds an instance in code with
 * its parent window already assigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Fenvato.Smartpoint.Helpers;

namespace Fenvato.Smartpoint
{
    /// <summary>
    /// Interaction logic for TETabControl.xaml
    /// </summary>
    public partial class TETabControl : TabControl
    {
        #region members

        /// <summary>
        /// Replaced in the constructor at runtime and again in CreateControl, so designer instances
        /// keep the default value.
        /// </summary>
        public Guid Guid = new Guid();
        internal Dictionary<string, CloseableTabItem> _smartpointChildControls =
            new Dictionary<string, CloseableTabItem>();

        #endregion // members

        #region dependency 

        public static readonly DependencyProperty ParentSmartpointContainerProperty
            = DependencyProperty.Register("ParentSmartpointContainer", typeof(ContentWindow), typeof(TETabControl));

        public ContentWindow ParentSmartpointContainer
        {
            get { return (ContentWindow)GetValue(ParentSmartpointContainerProperty); }
            set { SetValue(ParentSmartpointContainerProperty, value); }
        }
        #endregion //dependency

        public TETabControl()
        {
            // Makes the control its own binding source.
            DataContext = this;
            InitializeComponent();
            Name = "";

            // register event listener in th TEtabcontrol to the CloseableTabItem closeTabEvent
            AddHandler(CloseableTabItem.CloseTabEvent,
                new RoutedEventHandler(CloseTab));

            // Skipped in the designer, so no new Guid or UIHelper registration happens there.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                Guid = Guid.NewGuid();
                Loaded += TETabControl_Loaded;
            }
        }

        void TETabControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs on Loaded rather than in the constructor, and the null parent check comes only
            // after registering and renaming.
            App.UIHelper.RegisterUIElement(this);
            App.UIHelper.RenameAllTabItemsInTEControl(this);

            // UIHelper needs to be able to get the ParentSmartpointContainer
            if (ParentSmartpointContainer == null) throw new UIHelperException("The ParentContentWindow proerty MUST be declared in the ContentWindow.xaml");

        }

        public ReadOnlyCollection<CloseableTabItem> SmartpointChildControls
        {
            // Returns a read-only snapshot, so items added later do not show in it.
            get { return _smartpointChildControls.Values.ToList().AsReadOnly(); }
        }

        internal void AddChildControlInCollection(CloseableTabItem _tc)
        {
            try
            {
                // Adding a duplicate name throws ArgumentException, which is swallowed, so the
                // first item with that name is kept.
                _smartpointChildControls.Add(_tc.Name, _tc);
            }
            catch (ArgumentException)
            {
            }
        }

        public override string ToString()
        {
            return string.Format("TETabControl name is : {0}, it's GUID is {1}", Name, Guid);
        }

        void CloseTab(object source, RoutedEventArgs args)
        {
            // Events whose original source is not a CloseableTabItem are ignored.
            CloseableTabItem tc = args.OriginalSource as CloseableTabItem;
            if (tc != null)
            {
                App.UIHelper.RemoveCloseableTabItem(tc);
            }
        }

        public static TETabControl CreateControl(ContentWindow ctw)
        {
            var tec = new TETabControl();
            // Overwrites the Guid set by the constructor; the control is registered here and again
            // by its Loaded handler if it is loaded.
            tec.Guid = Guid.NewGuid();
            tec.ParentSmartpointContainer = ctw;
            App.UIHelper.RegisterUIElement(tec);
            return tec;
        }
    }
}
