/*
 * Code-behind for a WPF user control that gets a fresh Guid when initialized and registers itself
 * with App.UIHelper once loaded. It keeps its child ContentWindow objects keyed by name and
 * exposes them for read-only enumeration. CreateControl builds an instance and attaches its parent
 * SmartpointWindow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using WPF = System.Windows.Controls;

using Fenvato.DesktopHelper;
using Fenvato.Smartpoint.Helpers;

using SP = Fenvato.Smartpoint;

namespace Fenvato.Smartpoint
{
    /// <summary>
    /// Interaction logic for SmartpointUserControl.xaml
    /// </summary>
    public partial class SmartpointUserControl : UserControl
    {
        Guid _guid;
        SmartpointWindow spUserControlParentWindow;
        /// <summary>
        /// Keyed by each child's Name, so adding a second child with the same name makes
        /// Dictionary.Add throw.
        /// </summary>
        internal Dictionary<string, ContentWindow> _smartpointChildWindows = new Dictionary<string, ContentWindow>();

        public SmartpointWindow ParentSmartpointContainer { get { return spUserControlParentWindow; } internal set { spUserControlParentWindow = value; } }
        public Guid Guid { get { return _guid; } internal set { _guid = value; } }
        /// <summary>
        /// Builds a new list snapshot on each read, so children added later do not appear in a
        /// collection that was already returned.
        /// </summary>
        public ReadOnlyCollection<ContentWindow> SmartpointChildControls { get { return _smartpointChildWindows.Values.ToList().AsReadOnly(); } }

    #region Constructor
        internal SmartpointUserControl()
        {
            InitializeComponent();
            this.Name = string.Empty; InitializeSmartpointControl();
        }

        private void InitializeSmartpointControl()
        {
            this.Loaded += new RoutedEventHandler(SmartpointUserControl_Loaded);
            Guid = Guid.NewGuid();
        }
    #endregion


    #region Event Handler

        /// <summary>
        /// Loaded can fire again when the control re-enters the visual tree, and each firing calls
        /// RegisterUIElement again.
        /// </summary>
        private void SmartpointUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            App.UIHelper.RegisterUIElement(this);
        }
    #endregion

    #region Public Methods
        internal void AddChildControlInCollection(ContentWindow _cw)
        { _smartpointChildWindows.Add(_cw.Name, _cw); }

        public override string ToString()
        { return string.Format("Smartpoint name is : {0}, it's GUID is {1}", this.Name, this.Guid); }
        #endregion

        /// <summary>
        /// Unlike the internal constructor, this sets the parent SmartpointWindow, which
        /// ParentSmartpointContainer otherwise leaves null.
        /// </summary>
        public static SmartpointUserControl CreateControl(Smartpoint.SmartpointWindow _window)
        {
            SmartpointUserControl c = new SmartpointUserControl();
            c.Name = string.Empty;
            c.ParentSmartpointContainer = _window;
            c.Guid = Guid.NewGuid();
            c.InitializeSmartpointControl();
            return c;
        }
    }
}
