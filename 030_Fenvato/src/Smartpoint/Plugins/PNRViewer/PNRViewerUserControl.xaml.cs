/*
 * Hosts the PNR viewer: a reader whose document is the current PNR screen, refresh, map and
 * options buttons, and an options panel that slides in and out. Four static routed commands are
 * bound on this control, so any element inside it that raises them reaches these handlers without
 * a reference to the control. The refresh handlers act only when the reader holds a
 * CurrentPNRScreen. They call SetVariablesOptions, ChangeShowObligatoryValues and UpdateSection in
 * that order, except in single-view mode, which uses SetFalseValues and UpdateOneAtTimeSection.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using Fenvato.Smartpoint;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Animations;

namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
    /// <summary>
    /// Interaction logic for PNRViewerUserControl.xaml
    /// </summary>
    public partial class PNRViewerUserControl : UserControl
    {

        #region Commands.-
        /// <summary>
        /// The commands are owned by the TEControl type; their handlers are attached in this
        /// control's constructor.
        /// </summary>
        public static RoutedCommand Close = new RoutedCommand("Close", typeof(TEControl));
        public static RoutedCommand Section = new RoutedCommand("Section", typeof(TEControl));
        public static RoutedCommand All = new RoutedCommand("All", typeof(TEControl));
        public static RoutedCommand Buttons = new RoutedCommand("Buttons", typeof(TEControl));
       #endregion

        public double grdWidth
        {
            // Grid width less a fixed margin of 43, so a grid 500 wide yields 457.
            get { return this.grd.ActualWidth - 43; }
        }

        public PNRViewerUserControl()
        {
            InitializeComponent();
            this.DataContext = this;
            // The refresh and map buttons raise PNRViewer's commands with no parameter.
            this.btnRefresh.CommandParameter = null;
            this.btnRefresh.Command = PNRViewer.PNR;
            this.btnMap.CommandParameter = null;
            this.btnMap.Command = PNRViewer.OpenMap;
            //Only displays the Map button if there is a map plugin
            if (!IsMapPluginPressent()) { this.btnMap.Visibility = Visibility.Collapsed; }
            //Prepares the CommadBindings
            CommandBinding editCommand_Close = new CommandBinding(Close, CloseOptions);
            CommandBinding editCommand_Section = new CommandBinding(Section, UpdateData);
            CommandBinding editCommand_All = new CommandBinding(All, UpdateAll);
            CommandBinding editCommand_Buttons = new CommandBinding(Buttons, UpdateButtons);
            // These bindings catch the four commands as they bubble up from elements inside this
            // control.
            this.CommandBindings.Add(editCommand_All);
            this.CommandBindings.Add(editCommand_Section);
            this.CommandBindings.Add(editCommand_Close);
            this.CommandBindings.Add(editCommand_Buttons);
        }

        #region Handles the click on the options Button
        /// <summary>
        /// Handles the click on the options Button
        /// </summary>
        internal void btnOptions_Click(object sender, RoutedEventArgs e)
        { 
            // The panel is made visible before the slide so it can be seen while moving in.
            // Opening animates from the window width to the grid width minus the panel width, and
            // CloseOptions uses the same pair reversed.
            this.smartDialogPanel.Visibility = Visibility.Visible;
            SmartpointWindow window = this.GetParentWindow();
            GetAnimation(window.ActualWidth, (this.grd.ActualWidth - this.smartDialogPanel.ActualWidth));
        }
        #endregion

        #region Events for the CommandBindings

        private void CloseOptions(object sender, ExecutedRoutedEventArgs e)
        {
            SmartpointWindow window = this.GetParentWindow();
            GetAnimation((this.grd.ActualWidth - this.smartDialogPanel.ActualWidth), window.ActualWidth);
        }
        private void UpdateData(object sender, ExecutedRoutedEventArgs e)
        {
            if (IsCurrentPNR())
            {
                // IsCurrentPNR has already checked the exact type, so this cast yields the screen.
                CurrentPNRScreen ds = FlowReader.Document as CurrentPNRScreen;
                ds.SetVariablesOptions();
                ds.ChangeShowObligatoryValues();
                ds.UpdateSection();
            }
        }
        private void UpdateAll(object sender, ExecutedRoutedEventArgs e)
        {
            if (IsCurrentPNR())
            {
                CurrentPNRScreen ds = FlowReader.Document as CurrentPNRScreen;
                // When the screen already shows everything, the All command changes nothing.
                if (!ds.ShowAll)
                {
                    ds.SetVariablesOptions();
                    ds.ChangeShowObligatoryValues();
                    ds.UpdateSection();
                }
            }
        }

        private void UpdateButtons(object sender, ExecutedRoutedEventArgs e)
        {
            if (IsCurrentPNR())
            {
                CurrentPNRScreen ds = FlowReader.Document as CurrentPNRScreen;
                // The button-position setting is copied first. Single-view mode then clears the
                // options and draws one section at a time, while the other mode takes the normal
                // section refresh.
                ds.ShowButtonsTop = (Properties.Settings.Default.showButtonsTop);
                if (Properties.Settings.Default.showSingleViewMode)
                {
                    ds.SetFalseValues("");
                    ds.UpdateOneAtTimeSection();
                }
                else
                {
                    ds.SetVariablesOptions();
                    ds.ChangeShowObligatoryValues();
                    ds.UpdateSection();
                }
            }
        }
        #endregion
        #region Private Methods.-
        internal void GetAnimation(double from, double to)
        {
            // SCREEN TRANSITION ANIMATIONS.-
            SmartAnimation animation = AnimationFactory.GetAnimation(AnimationFactory.AnimationType.Slides);
            // Forces a layout pass on the grid and the panel before the animation starts.
            this.grd.UpdateLayout();
            this.smartDialogPanel.UpdateLayout();
            animation.From = from;
            animation.To = to;
            // The slide takes 250 milliseconds.
            animation.Duration = new TimeSpan(0, 0, 0, 0, 250);
            animation.TargetElement = this.smartDialogPanel;
            animation.StoryBoard.Completed += delegate(object e, EventArgs i)
            {
                // Hide the Panel
                if (from < to)
                {
                    // The panel is hidden only when the value rose, as in CloseOptions moving
                    // toward the window width; after opening it stays visible.
                    this.smartDialogPanel.Visibility = Visibility.Hidden;
                }
            };
            animation.Begin();
        }

        private bool IsMapPluginPressent()
        {
            // Only the presence of this key in the host's general storage is tested; its value is
            // not read.
            return (App.HostContainer.GetAllKeysFromGeneralStorage().Contains("IsMapsFocalpointShoppingPluginPressent"));
        }

        private bool IsCurrentPNR()
        {
            // The type comparison is exact, so a subclass of CurrentPNRScreen does not count as
            // the current PNR.
            if (FlowReader.Document != null && FlowReader.Document.GetType().Equals(typeof(CurrentPNRScreen))) { return true; }
            return false;
        }
        #endregion
    }
}
